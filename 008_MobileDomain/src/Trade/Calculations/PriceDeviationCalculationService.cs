/*
 * Measures how far the bid has moved from the daily open, as a signed price difference, in pips,
 * or as a percentage rounded to two decimals. A zero pip size or a zero open gives 0.
 */
using Core.Container;

namespace Mobile.Domain.Trade.Calculations;

[Export(InstanceKind.SingleInstance, typeof(IPriceDeviationCalculationService))]
public class PriceDeviationCalculationService : IPriceDeviationCalculationService
{
    public decimal CalculateAbsoluteDeviation(decimal bid, decimal dailyOpen)
    {
        return bid - dailyOpen;
    }

    public decimal CalculatePriceDeviationInPips(decimal bid, decimal dailyOpen, decimal pipSize)
    {
        if (pipSize == 0)
        {
            return 0;
        }

        return CalculateAbsoluteDeviation(bid, dailyOpen) / pipSize;
    }

    public decimal CalculatePriceDeviationInPercentage(decimal bid, decimal dailyOpen)
    {
        if (dailyOpen == 0)
        {
            return 0;
        }

        // Example: bid 1.1050 and open 1.1000 give 0.0050 * 100 / 1.1000 = 0.4545..., which rounds
        // to 0.45.
        return decimal.Round(CalculateAbsoluteDeviation(bid, dailyOpen) * 100m / dailyOpen, 2);
    }
}
