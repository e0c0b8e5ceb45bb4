/*
 * Converts between prices and pips by dividing or multiplying by the symbol's pip size. It also
 * measures profit or distance between two prices in pips. The enum overload of
 * CalculateProfitInPips maps Buy to true and every other side to false before it reaches the bool
 * overload.
 */
using System;
using Core.Container;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trade.Calculations;

[Export(InstanceKind.SingleInstance, typeof(IPipsCalculationService))]
public class PipsCalculationServiceImplementation : IPipsCalculationService
{
    public decimal CalculateProfitInPips(TradeSide tradeSide, decimal basePrice, decimal targetPrice, decimal pipSize)
    {
        return CalculateProfitInPips(tradeSide == TradeSide.Buy, basePrice, targetPrice, pipSize);
    }

    public decimal CalculatePipsFromPrice(decimal price, decimal pipSize)
    {
        // A zero pip size gives 0 pips instead of a division error.
        if (pipSize == 0)
        {
            return 0;
        }

        return price / pipSize;
    }

    public decimal CalculatePriceFromPips(decimal pips, decimal pipSize)
    {
        return pips * pipSize;
    }

    public decimal CalculateAbsoluteDistanceInPips(decimal basePrice, decimal targetPrice, decimal pipSize)
    {
        return Math.Abs(CalculateDistanceInPipsForProtection(basePrice, targetPrice, pipSize));
    }

    public decimal CalculateProfitInPips(bool isBuy, decimal basePrice, decimal targetPrice, decimal pipSize)
    {
        // Example with pip size 0.0001: base 1.1000 and target 1.1050 give 50 for a buy and -50
        // for a sell.
        return isBuy
            ? (targetPrice - basePrice) / pipSize
            : (basePrice - targetPrice) / pipSize;
    }

    public decimal CalculateDistanceInPipsForProtection(decimal basePrice, decimal targetPrice, decimal pipSize)
    {
        // Trade side plays no part here: the sign only shows whether the target lies above or
        // below the base.
        return (targetPrice - basePrice) / pipSize;
    }
}
