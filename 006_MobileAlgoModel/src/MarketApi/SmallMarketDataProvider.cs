/*
 * Sets up and owns the market data parts for one base symbol and frame: the controllers from the
 * factory, a storage, and the base chart source. The constructor order matters. Storage needs the
 * incoming controller, the chart controller needs storage before LoadHistory so that the response
 * finds a source, and the incoming controller is given the base source last. The class also caches
 * MarketData per symbol, creates outgoing indicator series, and finds the source that owns a
 * series.
 */
using System;
using System.Collections.Generic;
using Mobile.AlgoModel.Indicator;
using Mobile.AlgoModel.MarketApi.IndicatorSeries;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TestInstrumentation;
using Mobile.Indicators.Internals;

namespace Mobile.AlgoModel.MarketApi;

public class SmallMarketDataProvider : MemoryTrackingObject, ISmallMarketDataProvider, IMarketDataProvider, IDisposable
{
    private readonly Dictionary<string, MarketData> _internalList;
    private readonly ISmallChartSourceController _smallChartSourceController;
    private readonly ISmallChartSourceStorage _smallChartSourceStorage;
    private readonly ISmallIncomingIndicatorSeriesController _smallIncomingIndicatorSeriesController;
    private readonly ISmallOutgoingIndicatorSeriesController _smallOutgoingIndicatorSeriesController;

    public SmallMarketDataProvider(string baseSymbolName, ChartFramePeriod baseTimeFrame, ISmallChartSourceControllerFactory smallChartSourceControllerFactory)
    {
        _internalList = new(StringComparer.OrdinalIgnoreCase);
        _smallChartSourceController = smallChartSourceControllerFactory.CreateChartSourceController();
        _smallIncomingIndicatorSeriesController = smallChartSourceControllerFactory.CreateIncomingIndicatorSeriesController();
        _smallOutgoingIndicatorSeriesController = smallChartSourceControllerFactory.CreateOutgoingIndicatorSeriesController();
        _smallChartSourceStorage = new SmallChartSourceStorage(_smallIncomingIndicatorSeriesController);
        _smallChartSourceController.Initialize(_smallChartSourceStorage);
        _smallChartSourceController.LoadHistory(baseSymbolName, baseTimeFrame);
        // GetOrCreate makes sure the base source exists even when no history message created it.
        BaseChartSource = _smallChartSourceStorage.GetOrCreate(baseSymbolName, baseTimeFrame);
        _smallIncomingIndicatorSeriesController.Initialize(BaseChartSource);
    }

    public ISmallChartSource BaseChartSource { get; }

    public MarketData GetMarketData(string symbolName)
    {
        // The cache ignores case, so "eurusd" and "EURUSD" return the same object.
        if (_internalList.TryGetValue(symbolName, out var marketData))
        {
            return marketData;
        }

        marketData = new SmallMarketData(symbolName, _smallChartSourceStorage, _smallChartSourceController);
        _internalList.Add(symbolName, marketData);
        return marketData;
    }

    public DataSeries CreateIndicatorSeries(string symbolName, ChartFramePeriod timeFrame)
    {
        // Unlike GetMarketData, this call never triggers a load; the pair must already be in
        // storage or the call throws.
        var smallChartSource = _smallChartSourceStorage.Get(symbolName, timeFrame);
        if (smallChartSource == null)
        {
            throw new InvalidOperationException();
        }

        var indicatorSeries = new SmallOutgoingIndicatorSeries();
        // This series is registered only on its chart source and not with the outgoing controller.
        smallChartSource.RegisterOutgoingIndicatorSeries(indicatorSeries);
        return indicatorSeries;
    }

    public ISmallOutgoingIndicatorSeries CreateOutgoingIndicatorSeries(string name, ISmallIndicatorWrapper indicatorWrapper)
    {
        var indicatorSeries = new SmallOutgoingIndicatorSeries(name, indicatorWrapper);
        // A duplicate identity throws here, before the controller registration on the next line
        // runs.
        BaseChartSource.RegisterOutgoingIndicatorSeries(indicatorSeries);
        _smallOutgoingIndicatorSeriesController.RegisterOutgoingIndicatorSeries(indicatorSeries);
        return indicatorSeries;
    }

    public ISmallOutgoingIndicatorSeries CreateInternalOutgoingIndicatorSeries(ISmallIndicatorWrapper indicatorWrapper)
    {
        var indicatorSeries = new SmallOutgoingIndicatorSeries(indicatorWrapper);
        // The series is registered on the wrapper's own chart source, which need not be the base
        // source, and is not given to the outgoing controller.
        indicatorWrapper.ChartSource.RegisterOutgoingIndicatorSeries(indicatorSeries);
        return indicatorSeries;
    }

    public ISmallChartSource? FindChartSourceBySeries(DataSeries dataSeries)
    {
        // A linear scan over every cached source; the first source that contains the series is
        // returned.
        foreach (var chartSource in _smallChartSourceStorage.Enumerate())
        {
            if (chartSource.ContainsDataSeries(dataSeries))
            {
                return chartSource;
            }
        }

        return null;
    }

    public void Dispose()
    {
        // Only the three controllers are disposed; the storage and its sources are left as they
        // are.
        _smallChartSourceController.Dispose();
        _smallIncomingIndicatorSeriesController.Dispose();
        _smallOutgoingIndicatorSeriesController.Dispose();
    }
}
