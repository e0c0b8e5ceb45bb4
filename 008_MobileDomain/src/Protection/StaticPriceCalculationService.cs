/*
 * Converts between pips and prices around an entry price. The sign of the pip distance is flipped
 * for sells, so buys and sells mirror each other. The nullable overloads map null to null.
 */
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Protection
{
	public static class StaticPriceCalculationService
	{
		public static decimal CalculatePrice(decimal pips, TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice)
		{
			// A buy adds the pips to the entry and a sell subtracts them, so 10 pips on a sell
			// gives a price below the entry.
			var correctedPips = pips * (tradeSide == TradeSide.Sell ? -1 : 1);
			var quote = new Quote(digitsInfo, entryPrice);
			quote = quote.AddPips(correctedPips);
			return quote.Value;
		}

		public static decimal? CalculatePrice(decimal? pips, TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice)
		{
			if (!pips.HasValue)
			{
				return null;
			}

			return CalculatePrice(pips.Value, tradeSide, digitsInfo, entryPrice);
		}

		public static decimal CalculatePips(decimal price, TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice)
		{
			// Both prices are turned into pip counts at the symbol's digits and subtracted. The
			// sell sign flip mirrors the rule in CalculatePrice, so the result is positive above
			// entry for a buy and below entry for a sell.
			var pips = price.ToQuote(digitsInfo).ToPips() - entryPrice.ToQuote(digitsInfo).ToPips();
			return tradeSide == TradeSide.Sell ? -pips : pips;
		}

		public static decimal? CalculatePips(decimal? price, TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice)
		{
			if (!price.HasValue)
			{
				return null;
			}

			return CalculatePips(price.Value, tradeSide, digitsInfo, entryPrice);
		}
	}
}
