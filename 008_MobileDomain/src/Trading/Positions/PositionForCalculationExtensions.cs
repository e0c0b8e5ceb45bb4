/*
 * Derives the quote-to-deposit rate by converting one unit through the position's exchanger, or
 * returns null when it cannot exchange.
 */
using Mobile.Domain.Trade.Calculations;

namespace Mobile.Domain.Trading.Positions
{
    public static class PositionForCalculationExtensions
    {
        public static decimal? GetQuoteToDepositConversionRate(this IPositionForCalculation positionForCalculation)
        {
            if (!positionForCalculation.DeferExchanger.CanExchange)
                return null;

            return positionForCalculation.DeferExchanger.Exchange(1M);
        }
    }
}
