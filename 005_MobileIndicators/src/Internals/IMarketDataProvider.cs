/*
 * Looks up market data by symbol name and creates writable series for each symbol and frame.
 */
using Mobile.Domain.ChartFrames;

namespace Mobile.Indicators.Internals;

public interface IMarketDataProvider
{
    MarketData GetMarketData(string defaultSymbolName);

    DataSeries CreateIndicatorSeries(string symbolName, ChartFramePeriod timeFrame);
}
