/*
 * Declares a disposable controller, initialised with a chart source storage, that loads history
 * for a symbol and time frame and returns an integer.
 */
using System;
using Mobile.Domain.ChartFrames;

namespace Mobile.AlgoModel.MarketApi;

public interface ISmallChartSourceController : IDisposable
{
    void Initialize(ISmallChartSourceStorage smallChartSourceStorage);
    int LoadHistory(string symbolName, ChartFramePeriod timeFrame);
}
