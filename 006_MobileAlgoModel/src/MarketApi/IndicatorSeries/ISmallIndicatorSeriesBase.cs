/*
 * Declares a data series whose Changed event passes the series and an index.
 */
using System;
using Mobile.Indicators.Internals;

namespace Mobile.AlgoModel.MarketApi.IndicatorSeries;

public interface ISmallIndicatorSeriesBase : DataSeries
{
    event Action<ISmallIndicatorSeriesBase, int> Changed;
}
