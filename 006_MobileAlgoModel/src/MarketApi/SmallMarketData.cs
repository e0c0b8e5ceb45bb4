/*
 * Serves the legacy GetSeries call for one symbol. It checks the arguments, starts a history load
 * when storage does not yet hold the pair, and then returns the stored source cast to the
 * requested type.
 */
using System;
using Mobile.Domain.ChartFrames;
using Mobile.Indicators.Internals;

namespace Mobile.AlgoModel.MarketApi;

public class SmallMarketData : MarketData
{
    private readonly string _defaultSymbolName;
    private readonly ISmallChartSourceController _smallChartSourceController;
    private readonly ISmallChartSourceStorage _smallChartSourceStorage;

    public SmallMarketData(string defaultSymbolName, ISmallChartSourceStorage smallChartSourceStorage, ISmallChartSourceController smallChartSourceController)
    {
        _defaultSymbolName = defaultSymbolName;
        _smallChartSourceStorage = smallChartSourceStorage;
        _smallChartSourceController = smallChartSourceController;
    }

    [Obsolete]
    MarketSeries MarketData.GetSeries(ChartFramePeriod timeFrame)
    {
        return GetInternal<MarketSeries>(_defaultSymbolName, timeFrame);
    }

    private T GetInternal<T>(string symbolName, ChartFramePeriod timeFrame)
    {
        if (string.IsNullOrWhiteSpace(symbolName))
        {
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(symbolName));
        }

        if (timeFrame == null)
        {
            throw new ArgumentNullException(nameof(timeFrame));
        }

        if (!_smallChartSourceStorage.Contains(symbolName, timeFrame))
        {
            // The source is only created when the history response reaches the controller's
            // GetOrCreate. If no response arrives, Get returns null and the caller receives null.
            _smallChartSourceController.LoadHistory(symbolName, timeFrame);
        }

        // The cast throws InvalidCastException if the stored source does not implement T.
        return (T)_smallChartSourceStorage.Get(symbolName, timeFrame)!;
    }
}
