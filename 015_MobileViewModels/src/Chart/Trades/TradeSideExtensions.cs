/*
 * Maps a trade side to the colour used to draw its protections.
 */
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Chart.Trades
{
    internal static class TradeSideExtensions
    {
        public static ProtectionColor ToProtectionColor(this TradeSide positionProtectionTradeSide)
		{
			switch (positionProtectionTradeSide)
			{
				case TradeSide.Buy: return ProtectionColor.BuyDirection;
				case TradeSide.Sell: return ProtectionColor.SellDirection;
			}

			// Any side other than Buy or Sell also gets the sell colour.
			return ProtectionColor.SellDirection;
		}
    }
}
