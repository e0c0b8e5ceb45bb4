/*
 * Declares a disposable controller initialised with one chart source that loads an indicator
 * series by identity.
 */
using System;

namespace Mobile.AlgoModel.MarketApi.IndicatorSeries;

public interface ISmallIncomingIndicatorSeriesController : IDisposable
{
    void Initialize(ISmallChartSource smallChartSource);

    void Load(string indicatorSeriesIdentity);
}
