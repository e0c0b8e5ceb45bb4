/*
 * Records that an indicator was added, with its name, the symbol name and the chart's period and
 * JSON contexts.
 */
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.AlgoModel.Chart;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

public interface IIndicatorAnalyticService
{
    void TrackIndicatorAdded(string indicatorName, string symbolName, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext);
}
