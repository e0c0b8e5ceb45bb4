using Mobile.AlgoModel.Chart;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

public interface IIndicatorAnalyticService
{
    void TrackIndicatorAdded(string indicatorName, string symbolName, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext);
}
