using Mobile.AlgoModel.Chart.Visitors;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Chart.ChartSource;

namespace Mobile.AlgoModel.Chart;

/// <summary>
/// Makes the commands that copy the bars or ticks of a chart source into a data manager: history
/// goes in front of what the manager has, live data at its end.
/// </summary>
public sealed class DataManagerChartSourceCommandFactory : IDataManagerChartSourceCommandFactory
{
    public IChartSourceCommand CreateHistoryCommand(IMainThreadDataManager dataManager, int dataCount)
    {
        return new ApplyHistoryToDataManagerCommand(dataManager, dataCount);
    }

    public IChartSourceCommand CreateLiveCommand(IMainThreadDataManager dataManager, int dataCount)
    {
        return new ApplyLiveToDataManagerCommand(dataManager, dataCount);
    }

    public IChartSourceCommand CreateHistoryCommandForSparkChart(IMainThreadDataManagerForSparkChart dataManager, int dataCount)
    {
        return new ApplyHistoryToDataManagerForSparkChartCommand(dataManager, dataCount);
    }

    public IChartSourceCommand CreateLiveCommandForSparkChart(IMainThreadDataManagerForSparkChart dataManager, int dataCount)
    {
        return new ApplyLiveToDataManagerForSparkChartCommand(dataManager, dataCount);
    }
}
