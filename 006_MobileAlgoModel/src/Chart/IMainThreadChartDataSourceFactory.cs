/*
 * Declares creation of main-thread chart data sources, either with no argument or around a given
 * data manager, plus a spark chart variant.
 */
using Mobile.AlgoModel.DataManager;

namespace Mobile.AlgoModel.Chart;

public interface IMainThreadChartDataSourceFactory
{
    IMainThreadChartDataSource Create();
    IMainThreadChartDataSourceForSparkChart CreateForSparkChart();
    IMainThreadChartDataSource Create(IMainThreadDataManager dataManager);
}
