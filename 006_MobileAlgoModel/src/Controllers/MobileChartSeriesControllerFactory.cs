/*
 * Builds a new MobileChartSeriesController on every call and passes all its arguments through
 * unchanged.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Dispatchers;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.DataSeries;

namespace Mobile.AlgoModel.Controllers;

/// <summary>
/// A single shared factory instance is enough because Create holds no state and each call returns
/// its own controller.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IMobileChartSeriesControllerFactory))]
public sealed class MobileChartSeriesControllerFactory : IMobileChartSeriesControllerFactory
{
    public IMobileChartSeriesController Create(
        string symbolName,
        ChartFramePeriod framePeriod,
        IMainThreadDataManager dataManager,
        IMessageDispatcher messageDispatcher,
        IEnumerable<IndicatorDataSeries> indicatorDataSeries)
    {
        return new MobileChartSeriesController(symbolName, framePeriod, dataManager, messageDispatcher, indicatorDataSeries);
    }
}
