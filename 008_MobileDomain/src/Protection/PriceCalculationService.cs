/*
 * Injectable facade over StaticPriceCalculationService that converts between a pip distance and an
 * absolute price, relative to an entry price and a trade side. Consumers can depend on
 * IPriceCalculationService instead of the static class.
 */
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Protection
{
	[Export(InstanceKind.Transient, typeof(IPriceCalculationService))]
	public class PriceCalculationService : IPriceCalculationService
	{
		public decimal CalculatePrice(decimal pips, TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice)
		{
			return StaticPriceCalculationService.CalculatePrice(pips, tradeSide, digitsInfo, entryPrice);
		}

		public decimal CalculatePips(decimal price, TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice)
		{
			return StaticPriceCalculationService.CalculatePips(price, tradeSide, digitsInfo, entryPrice);
		}

		/// <summary>
		/// The nullable overloads return null for null input and otherwise give the same result as
		/// the non-null forms.
		/// </summary>
		public decimal? CalculatePrice(decimal? pips, TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice)
		{
			return StaticPriceCalculationService.CalculatePrice(pips, tradeSide, digitsInfo, entryPrice);
		}

		public decimal? CalculatePips(decimal? price, TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice)
		{
			return StaticPriceCalculationService.CalculatePips(price, tradeSide, digitsInfo, entryPrice);
		}
	}
}
