using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trading;

public interface IClosePositionCommand : IAffectingPositionVolumeCommand
{
	/// <summary>
	/// IsPartial goes with SubmittedSize; ExecutedVolume is zero until execution and may differ
	/// from SubmittedSize.
	/// </summary>
	bool IsPartial { get; }

	Quote ClosePrice { get; }

	/// <summary>
	/// Zero will be set before request an execution. After execution this property will be changed to a real value.
	/// </summary>
	decimal ExecutedVolume { get; }
	long OrderId { get; }
	string MethodName { get; }
	/// <summary>
	/// MethodName takes the MethodNames constants that analytics maps.
	/// </summary>
	string Channel { get; }
	Size SubmittedSize { get; }

	event OrderAcceptedEventHandler<IClosePositionCommand> OrderAccepted;
}
