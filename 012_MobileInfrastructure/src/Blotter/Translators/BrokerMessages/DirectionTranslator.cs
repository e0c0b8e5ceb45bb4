/*
 * Maps direction text to TradeSide: "BUY" in any letter case gives Buy, anything else Sell.
 */
using Mobile.Domain.Traders;

namespace Mobile.Infrastructure.Blotter.Translators.BrokerMessages {
    public static class DirectionTranslator {
        private const string Buy = "BUY";

        public static TradeSide ToTradeSide(this string tradeSide) => tradeSide.ToUpperInvariant() == Buy ? TradeSide.Buy : TradeSide.Sell;
    }
}
