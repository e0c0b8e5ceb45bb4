using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

/// <summary>
/// Snapping of a risk/reward drawing to sizes the symbol allows: a size is a whole number of size
/// steps within the symbol's minimum and maximum.
/// </summary>
public interface IRiskRewardGetStepsForValidSizeService
{
    /// <summary>
    /// The price distance from the entry line that gives stepsCount size steps for the money value,
    /// kept between the distances of the minimum and the maximum size.
    /// </summary>
    decimal GetPriceDifferenceForStep(decimal stepsCount, decimal priceDifferenceMinValid, decimal priceDifferenceMaxValid,
        decimal riskRewardValue, decimal step, decimal exchangeRate, decimal sizeMultiplier, ISizeConstraints sizeConstraints);

    /// <summary>
    /// The price at which the moving line gives the price difference.
    /// </summary>
    double GetPriceForStep(RiskRewardMovingLineType movingLineType, bool isSizeTakenFromALine, double aPrice, double a1Price,
        double bPrice, decimal priceDifference);

    /// <summary>
    /// The size kept within the symbol's minimum and maximum.
    /// </summary>
    decimal GetValidSize(decimal size, ISizeConstraints sizeConstraints);
}
