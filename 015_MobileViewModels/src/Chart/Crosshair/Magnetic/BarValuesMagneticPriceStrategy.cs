/*
 * Snaps a chart point to a bar's value. The point's time is mapped to the nearest bar index, and
 * that index is checked against the data manager. It then takes either the close or the bar value
 * nearest to the point's price, and returns that price at the bar's open time. Any failure along
 * the way yields null.
 */
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.TrendBars;
using Mobile.Domain.TrendBars.ExtrapolationBars;

namespace Mobile.ViewModels.Chart.Crosshair.Magnetic;

/// <summary>
/// Snaps to a value of the bar whose time is nearest to the point: the close only, or the one of
/// open, high, low and close nearest in price.
/// </summary>
public sealed class BarValuesMagneticPriceStrategy : IMagneticPriceStrategy
{
    private readonly IUIThreadReadOnlyDataManager _dataManager;
    private readonly IDateTimeCalculationService _dateTimeCalculationService;
    private readonly bool _closeOnly;

    public BarValuesMagneticPriceStrategy(IUIThreadReadOnlyDataManager dataManager, IDateTimeCalculationService dateTimeCalculationService,
        bool closeOnly)
    {
        _dataManager = dataManager;
        _dateTimeCalculationService = dateTimeCalculationService;
        _closeOnly = closeOnly;
    }

    public ChartPoint? GetClosestSnapPoint(ChartPoint chartPoint)
    {
        var index = _dateTimeCalculationService.GetIndexByInterpolatedOpenTime(chartPoint.DateTime, RoundedTo.Nearest);
        // Returns no snap point for a missing or negative index, or for one at or beyond the
        // record count or the close series length.
        if (index is not { } barIndex || barIndex < 0 || barIndex >= _dataManager.RecordCount || barIndex >= _dataManager.Close.Count)
        {
            return null;
        }

        var price = _closeOnly
            ? _dataManager.Close[barIndex]
            : Nearest(chartPoint.Price, _dataManager.Open[barIndex], _dataManager.High[barIndex], _dataManager.Low[barIndex],
                _dataManager.Close[barIndex]);
        // NaN arises from a NaN close, or from Nearest when all four bar values are NaN.
        if (double.IsNaN(price))
        {
            return null;
        }

        // The result takes the bar's open time, not the time of the input point.
        return new ChartPoint(_dateTimeCalculationService.GetOpenTime(barIndex), price);
    }

    /// <summary>
    /// Returns the candidate with the smallest absolute distance to price and skips NaN values. The
    /// comparison is strict, so on a tie the earlier candidate wins. Example: price 10 with open 9,
    /// high 11, low 8.5 and close 9.5 gives distances 1, 1, 1.5 and 0.5, so the result is 9.5.
    /// </summary>
    private static double Nearest(double price, params double[] candidates)
    {
        var nearest = double.NaN;
        var nearestDistance = double.MaxValue;
        foreach (var candidate in candidates)
        {
            var distance = Math.Abs(candidate - price);
            if (!double.IsNaN(candidate) && distance < nearestDistance)
            {
                nearest = candidate;
                nearestDistance = distance;
            }
        }

        return nearest;
    }
}
