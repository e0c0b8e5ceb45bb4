using Mobile.Domain.Protection;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Protection;

namespace Mobile.Domain.Trading.Create;

public interface ICreatePendingOrderCommand : ICreateOrderCommand
{
	/// <summary>
	/// Price is the requested level, while ExecutionPrice is a Quote and ExecutedVolume is zero
	/// before execution.
	/// </summary>
	decimal Price { get; }

	Quote ExecutionPrice { get; }

	/// <summary>
	/// Zero will be set before request an execution. After execution this property will be changed to a real value.
	/// </summary>
	decimal ExecutedVolume { get; }

	System.DateTime? ExpirationDate { get; }

    string Comment { get; }

    /// <summary>
    /// Nullable because limit orders are created without a trigger method.
    /// </summary>
    OrderTriggerMethod? StopTriggerMethod { get; }
    LanmeTorProtection? LanmeTorProtection { get; }
    IStopLoss? StopLoss { get; }
}
