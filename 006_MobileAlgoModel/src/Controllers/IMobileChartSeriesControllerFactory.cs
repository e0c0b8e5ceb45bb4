/*
 * Declares creation of a mobile chart series controller for one symbol and frame period, given a
 * main-thread data manager, a message dispatcher and a set of indicator data series.
 */
using System.Collections.Generic;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Dispatchers;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.DataSeries;

namespace Mobile.AlgoModel.Controllers;

public interface IMobileChartSeriesControllerFactory
{
    IMobileChartSeriesController Create(
        string symbolName,
        ChartFramePeriod framePeriod,
        IMainThreadDataManager dataManager,
        IMessageDispatcher messageDispatcher,
        IEnumerable<IndicatorDataSeries> indicatorDataSeries);
}
