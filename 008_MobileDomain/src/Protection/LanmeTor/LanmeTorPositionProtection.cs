/*
 * Wraps an open position's LanmeTor price as a protection that can be removed or edited. Both
 * commands rebuild the position's current stop loss, so each ModifyPositionCommand changes only
 * the LanmeTor value.
 */
using Mobile.LocalizedStrings;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Protection;

namespace Mobile.Domain.Protection.LanmeTor
{
	public class LanmeTorPositionProtection : PositionProtectionBase
	{
		public LanmeTorPositionProtection(IPosition position, ITradeCommandFactory tradeCommandFactory, ITradingCommandService tradingCommandService)
			: base(position, tradeCommandFactory, tradingCommandService) { }

		public override ProtectionType ProtectionType { get; } = ProtectionType.LanmeTor;

		public override string Title => MobileStrings.TP;

		public override decimal? ProtectionPrice => Position.LanmeTor;

		protected override ITradeCommand CreateRemoveProtectionCommand()
		{
			// Removal passes the current stop loss through unchanged and null for the LanmeTor, so
			// only that leg is cleared.
			var stopLoss = AbsoluteStopLoss.TryCreate(Position.StopLoss, Position.StopLossTriggerMethod, Position.IsStopLossTrailing, Position.IsGuaranteedStopLoss);
			return TradeCommandFactory.ModifyPositionCommand(Position, stopLoss, null);
		}

		protected override ITradeCommand CreateModifyProtectionCommand(double? newProtectionPrice)
		{
			// Unlike removal, this path replaces a missing stop-loss trigger method with Opposite
			// before the stop loss is rebuilt.
			var stopLoss = AbsoluteStopLoss.TryCreate(Position.StopLoss, Position.StopLossTriggerMethod ?? OrderTriggerMethod.Opposite, Position.IsStopLossTrailing, Position.IsGuaranteedStopLoss);
			// A null new price stays null, which clears the LanmeTor just as removal does.
			return TradeCommandFactory.ModifyPositionCommand(Position, stopLoss, newProtectionPrice is { } price ? (decimal?)price : null);
		}
	}
}
