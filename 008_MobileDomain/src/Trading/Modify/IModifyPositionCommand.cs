/*
 * Position modification command: an absolute stop loss, a nullable LanmeTor value, and flags for
 * which protections changed, including the trailing stop.
 */
using Mobile.Domain.Protection;
using Mobile.Domain.Trading.Commands;

namespace Mobile.Domain.Trading.Modify;

public interface IModifyPositionCommand : ITradeCommand
{
	long PositionId { get; }
	decimal? LanmeTorProtection { get; }
	bool IsStopLossChanged { get; }
	bool IsLanmeTorChanged { get; }
	bool IsTrailingStopLossChanged { get; }
	public AbsoluteStopLoss AbsoluteStopLoss { get; }
}
