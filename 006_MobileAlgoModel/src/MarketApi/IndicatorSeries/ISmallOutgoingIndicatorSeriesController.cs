/*
 * Declares a disposable controller that registers outgoing indicator series.
 */
using System;

namespace Mobile.AlgoModel.MarketApi.IndicatorSeries;

public interface ISmallOutgoingIndicatorSeriesController : IDisposable
{
    void RegisterOutgoingIndicatorSeries(ISmallOutgoingIndicatorSeries indicatorSeries);
}
