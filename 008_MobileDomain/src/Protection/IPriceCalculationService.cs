/*
 * Converts pips to price and price to pips, using the trade side, digits info and entry price.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Protection
{
    public interface IPriceCalculationService
    {
        decimal CalculatePrice(decimal pips, TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice);

        decimal CalculatePips(decimal price, TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice);

        /// <summary>
        /// A plain decimal argument picks the non-nullable overload, so only a decimal? argument
        /// reaches this one.
        /// </summary>
        decimal? CalculatePrice(decimal? pips, TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice);

        decimal? CalculatePips(decimal? price, TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice);
    }
}
