/*
 * Scans the visible bars of the UI thread's data manager and returns their price range. Normally
 * that is the highest High and the lowest Low; when the plot type is close-only, it is the highest
 * and lowest Close. NaN entries are skipped. The result is null when the span is empty or leaves a
 * bound with no value.
 */
using System;
using Core.Container;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.DataSeries;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Services;

[Export(InstanceKind.InstancePerDependency, typeof(IPriceGraphVisibleMinMaxProvider))]
public class PriceGraphVisibleMinMaxProvider : IPriceGraphVisibleMinMaxProvider
{
    private readonly IThreadSafeChartContext _threadSafeChartContext;
    private readonly IUIThreadReadOnlyDataManager _uiThreadReadOnlyDataManager;

    public PriceGraphVisibleMinMaxProvider(IUIThreadReadOnlyDataManager uiThreadReadOnlyDataManager,
        IThreadSafeChartContext threadSafeChartContext)
    {
        _uiThreadReadOnlyDataManager = uiThreadReadOnlyDataManager;
        _threadSafeChartContext = threadSafeChartContext;
    }

    public MinMax? Calculate(ChartXCoordinate xCoordinate, int maxVisibleIndex)
    {
        var startIndex = xCoordinate.Index;
        var isCloseOnly = _threadSafeChartContext.ChartPlotTypeContext.UiThreadValue.IsCloseOnlyType();
        var dataManager = _uiThreadReadOnlyDataManager;

        if (isCloseOnly)
        {
            // Close-only plots pass the Close series for both the upper and the lower bound.
            return GetMinMax(startIndex, maxVisibleIndex, dataManager.Close, dataManager.Close);
        }

        return GetMinMax(startIndex, maxVisibleIndex, dataManager.High, dataManager.Low);
    }


    private static MinMax? GetMinMax(int startIndex, int maxVisibleIndex,
        IReadOnlyDataSeries<double> maxSourceSeries, IReadOnlyDataSeries<double> minSourceSeries)
    {
        double? visibleMax = null;
        double? visibleMin = null;

        // The loop includes maxVisibleIndex. A start index past the end runs no iterations and
        // yields null.
        for (var i = startIndex; i <= maxVisibleIndex; i++)
        {
            // Example: highs 1.2, NaN, 1.3 give 1.3, and lows 1.0, NaN, 1.1 give 1.0.
            visibleMax = Max(visibleMax, maxSourceSeries[i]);
            visibleMin = Min(visibleMin, minSourceSeries[i]);
        }

        return CreateMinMaxOrDefault(visibleMin, visibleMax);
    }

    private static MinMax? CreateMinMaxOrDefault(double? visibleMin, double? visibleMax)
    {
        // If either bound is missing, for instance because every High was NaN, the whole range is
        // dropped.
        if (!visibleMin.HasValue || !visibleMax.HasValue)
        {
            return null;
        }

        return new MinMax(visibleMin.Value, visibleMax.Value);
    }

    /// <summary>
    /// NaN is skipped, the first real value seeds the result, and later values fold in with
    /// Math.Max.
    /// </summary>
    private static double? Max(double? currentMax, double value)
    {
        if (double.IsNaN(value))
        {
            return currentMax;
        }

        if (!currentMax.HasValue)
        {
            return value;
        }

        return Math.Max(currentMax.Value, value);
    }

    /// <summary>
    /// This mirrors Max: NaN is skipped, the first real value seeds the result, and later values
    /// fold in with Math.Min.
    /// </summary>
    private static double? Min(double? currentMin, double value)
    {
        if (double.IsNaN(value))
        {
            return currentMin;
        }

        if (!currentMin.HasValue)
        {
            return value;
        }

        return Math.Min(currentMin.Value, value);
    }
}
