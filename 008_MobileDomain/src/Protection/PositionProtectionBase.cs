/*
 * Base for protections attached to an open position. Symbol, side, size and entry price are read
 * live from the position, and each position Updated event is relayed as the protection's own
 * Updated.
 */
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Protection
{
	public abstract class PositionProtectionBase : ProtectionBase, IPositionProtection
	{
		protected PositionProtectionBase(IPosition position, ITradeCommandFactory tradeCommandFactory, ITradingCommandService tradingCommandService)
			: base(tradeCommandFactory, tradingCommandService)
		{
			Position = position;
			// The position's event holds a reference to this object until Dispose removes the
			// handler, so Dispose must be called to release it.
			Position.Updated += OnPositionUpdated;
		}

		public IPosition Position { get; }

		public override Symbols.ISymbol Symbol => Position.Symbol;

		public override Traders.TradeSide TradeSide => Position.TradeSide;

		public override Sizes.Size Size => Position.Size;

		public override decimal EntryPrice => Position.EntryPrice;

		private void OnPositionUpdated(IPosition position)
		{
			RaiseUpdated();
		}

		public override void Dispose()
		{
			Position.Updated -= OnPositionUpdated;
		}
	}
}
