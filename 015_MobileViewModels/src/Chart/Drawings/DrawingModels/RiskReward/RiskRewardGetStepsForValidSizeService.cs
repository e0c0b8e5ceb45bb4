using System;
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

[Export(typeof(IRiskRewardGetStepsForValidSizeService))]
public sealed class RiskRewardGetStepsForValidSizeService : IRiskRewardGetStepsForValidSizeService
{
    /// <summary>
    /// The size is stepsCount steps in UI units, kept valid, then turned into volume with the
    /// multiplier (the lot size in lot mode). A larger size needs a smaller distance for the same
    /// money value, so the result lies between the two bounds whichever is larger. For example,
    /// 100 money, rate 1, 2 steps of 1000 units: 100 / 2000 = 0.05.
    /// </summary>
    public decimal GetPriceDifferenceForStep(decimal stepsCount, decimal priceDifferenceMinValid, decimal priceDifferenceMaxValid,
        decimal riskRewardValue, decimal step, decimal exchangeRate, decimal sizeMultiplier, ISizeConstraints sizeConstraints)
    {
        var size = GetValidSize(stepsCount * step, sizeConstraints);
        var priceDifference = Math.Abs(ProfitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference(
            size * sizeMultiplier, riskRewardValue, exchangeRate, -1, false));

        var lowerBound = Math.Min(Math.Abs(priceDifferenceMinValid), Math.Abs(priceDifferenceMaxValid));
        var upperBound = Math.Max(Math.Abs(priceDifferenceMinValid), Math.Abs(priceDifferenceMaxValid));

        // Without constraints both bounds are 0 and the distance is used as computed.
        if (upperBound == 0)
        {
            return priceDifference;
        }

        return Math.Min(Math.Max(priceDifference, lowerBound), upperBound);
    }

    /// <summary>
    /// A lies above the entry line A1 and B below it. Moving A or B puts that line at the distance
    /// from A1; moving A1 puts it at the distance from the line the size is taken from.
    /// </summary>
    public double GetPriceForStep(RiskRewardMovingLineType movingLineType, bool isSizeTakenFromALine, double aPrice, double a1Price,
        double bPrice, decimal priceDifference)
    {
        var distance = Math.Abs((double)priceDifference);

        return movingLineType switch
        {
            RiskRewardMovingLineType.TopLineMoving => a1Price + distance,
            RiskRewardMovingLineType.BottomLineMoving => a1Price - distance,
            RiskRewardMovingLineType.MiddleLineMoving => isSizeTakenFromALine ? aPrice - distance : bPrice + distance,
            _ => throw new ArgumentOutOfRangeException(nameof(movingLineType), movingLineType, null)
        };
    }

    public decimal GetValidSize(decimal size, ISizeConstraints sizeConstraints)
    {
        if (sizeConstraints == null)
        {
            return size;
        }

        return Math.Min(Math.Max(size, sizeConstraints.Min), sizeConstraints.Max);
    }
}
