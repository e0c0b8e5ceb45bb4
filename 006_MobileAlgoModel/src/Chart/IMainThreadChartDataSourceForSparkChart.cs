/*
 * Declares the spark chart's data source: it loads a symbol at a frame period into a data manager
 * exposing close prices, and raises Reloaded.
 */
using System;
using System.Threading.Tasks;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.ChartFrames;

namespace Mobile.AlgoModel.Chart;

public interface IMainThreadChartDataSourceForSparkChart : IDisposable
{
    IMainThreadDataManagerForSparkChart DataManager { get; }

    Task Load(string symbolName, ChartFramePeriod chartFramePeriod);

    event Action Reloaded;
}
