/*
 * Sends an analytics event when an indicator is added, combining the indicator and symbol names
 * with the chart's current frame period and plot type.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

[Export(InstanceKind.None, typeof(IIndicatorAnalyticService))]
public class IndicatorAnalyticService: IIndicatorAnalyticService
{
    private readonly IAnalyticService _analyticService;

    public IndicatorAnalyticService(IAnalyticService analyticService) => _analyticService = analyticService;

    /// <summary>
    /// The frame period and plot type are read at call time, so the event reflects the chart's
    /// state at the moment the indicator is added.
    /// </summary>
    public void TrackIndicatorAdded(string indicatorName, string symbolName, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext)
    {
        var framePeriod = chartFramePeriodContext.ChartFramePeriod;
        var plotType = chartJsonContext.ChartPlotType;
        _analyticService.Track(new IndicatorAddedEvent(symbolName, framePeriod, plotType, indicatorName));
    }
}
