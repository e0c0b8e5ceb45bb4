/*
 * Extends the market data provider with a base Small chart source, creation of named or internal
 * outgoing indicator series for an indicator wrapper, and lookup of a chart source by data series.
 */
using System;
using Mobile.AlgoModel.MarketApi.IndicatorSeries;
using Mobile.AlgoModel.Indicator;
using Mobile.Indicators.Internals;

namespace Mobile.AlgoModel.MarketApi;

public interface ISmallMarketDataProvider : IMarketDataProvider, IDisposable
{
    ISmallChartSource BaseChartSource { get; }

    ISmallOutgoingIndicatorSeries CreateOutgoingIndicatorSeries(string name, ISmallIndicatorWrapper indicatorWrapper);

    ISmallOutgoingIndicatorSeries CreateInternalOutgoingIndicatorSeries(ISmallIndicatorWrapper indicatorWrapper);

    ISmallChartSource FindChartSourceBySeries(DataSeries dataSeries);
}
