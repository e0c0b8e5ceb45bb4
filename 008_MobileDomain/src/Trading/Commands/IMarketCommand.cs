/*
 * Market order command with execution results (quote, executed volume, position id, execution
 * type), LanmeTor protection and a relative stop loss.
 */
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols.Quotes;


namespace Mobile.Domain.Trading.Commands;

public interface IMarketCommand : ICreateOrderCommand
{
	Quote ExecutionPrice { get; }
	decimal ExecutedVolume { get; }
	long PositionId { get; }
	string ExecutionTypeFromDoneEvent { get; }
	decimal? LanmeTorProtection { get; }
	RelativeStopLoss StopLoss { get; }
}
