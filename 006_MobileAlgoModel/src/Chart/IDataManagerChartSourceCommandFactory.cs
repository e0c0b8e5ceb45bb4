/*
 * Declares a factory of chart source commands in history and live forms, one pair for the full
 * main-thread data manager and one for the spark chart manager, each given a data count.
 */
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Chart.ChartSource;

namespace Mobile.AlgoModel.Chart;

public interface IDataManagerChartSourceCommandFactory
{
    IChartSourceCommand CreateHistoryCommand(IMainThreadDataManager dataManager, int dataCount);
    IChartSourceCommand CreateLiveCommand(IMainThreadDataManager dataManager, int dataCount);
    IChartSourceCommand CreateHistoryCommandForSparkChart(IMainThreadDataManagerForSparkChart dataManager, int dataCount);
    IChartSourceCommand CreateLiveCommandForSparkChart(IMainThreadDataManagerForSparkChart dataManager, int dataCount);
}
