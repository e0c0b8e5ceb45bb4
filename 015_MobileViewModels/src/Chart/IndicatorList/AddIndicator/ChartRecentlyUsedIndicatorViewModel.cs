/*
 * An indicator list item whose post-add hook clears the chart's selected sheet instead of closing
 * a screen. It takes a thread-safe chart context on top of the base dependencies and passes every
 * other argument unchanged to IndicatorItemViewModelBase. Adding, limits, analytics and recently
 * used tracking are all left to the base class.
 */
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Context;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;
using Mobile.ViewModels.Chart.Services;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

public class ChartRecentlyUsedIndicatorViewModel: IndicatorItemViewModelBase, IChartRecentlyUsedIndicatorViewModel
{
    /// <summary>
    /// Used only by the post-add hook to reach the selected sheet context.
    /// </summary>
    private readonly IThreadSafeChartContext _threadSafeChartContext;

    public ChartRecentlyUsedIndicatorViewModel(IndicatorMetadata metadata, ISymbolContext symbolContext, IMainThreadIndicatorService mainThreadIndicatorService, IThreadSafeChartContext threadSafeChartContext, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext, IIndicatorLimitService indicatorLimitService, IIndicatorAnalyticService indicatorAnalyticService, IRecentlyUsedIndicatorsService recentlyUsedIndicatorsService)
        : base(metadata, symbolContext, mainThreadIndicatorService, chartFramePeriodContext, chartJsonContext, indicatorLimitService, indicatorAnalyticService, recentlyUsedIndicatorsService)
    {
        _threadSafeChartContext = threadSafeChartContext;
    }

    /// <summary>
    /// Setting the selected sheet to null after a successful add leaves the chart with no sheet
    /// selected.
    /// </summary>
    protected override void OnIndicatorAdded() => _threadSafeChartContext.SelectedSheetContext.SetValue(null);
}
