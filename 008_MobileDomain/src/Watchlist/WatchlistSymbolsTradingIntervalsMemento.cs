/*
 * Root persisted memento mapping each symbol name to its schedule memento. The map stores the
 * dictionary under the key "Symbols" rather than the property name, so the property can be renamed
 * without changing the stored key.
 */
using System.Collections.Generic;
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Watchlist
{
    public class WatchlistSymbolsTradingIntervalsMemento: IRootMemento
    {
        public Dictionary<string, WatchlistSymbolTradingIntervalsMemento> TradingIntervalsPerSymbols { get; set; } = new();
    }

    class WatchlistSymbolsTradingIntervalsMementoMap : ClassMap<WatchlistSymbolsTradingIntervalsMemento>
    {
        public WatchlistSymbolsTradingIntervalsMementoMap()
        {
            MapAsDictionary("Symbols",
                t => t.TradingIntervalsPerSymbols, (t,value) => t.TradingIntervalsPerSymbols = value);
        }
    }
}
