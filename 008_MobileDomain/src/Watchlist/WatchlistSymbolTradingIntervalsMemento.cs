/*
 * Persisted snapshot of one symbol's schedule: trading intervals, holidays, futures settings,
 * schedule time zone and the always-open flag. The map registers each property with a key, a
 * getter and a setter. Arrays go through MapAsCollection, and the futures settings go through
 * MapAsReference as a nested object. The defaults leave no null member in a new instance.
 */
using System;
using Core.Mapper.Configuration;

namespace Mobile.Domain.Watchlist
{
    public class WatchlistSymbolTradingIntervalsMemento
    {
        public string SymbolName { get; set; } = string.Empty;
        public SymbolTradingIntervalMemento[] TradingIntervals { get; set; } = Array.Empty<SymbolTradingIntervalMemento>();
        public SymbolHolidayMemento[] Holidays { get; set; } = Array.Empty<SymbolHolidayMemento>();
        public SymbolFuturesSettingsMemento FuturesSettings { get; set; } = new SymbolFuturesSettingsMemento();
        public string ScheduleTimeZoneId { get; set; } = string.Empty;
        public bool MarketIsAlwaysOpen { get; set; }
    }

    class WatchlistSymbolTradingIntervalsMementoMap : ClassMap<WatchlistSymbolTradingIntervalsMemento>
    {
        public WatchlistSymbolTradingIntervalsMementoMap()
        {
            // Keys come from nameof, so renaming a property changes its stored key, and data saved
            // under the old name is no longer matched.
            Map(nameof(WatchlistSymbolTradingIntervalsMemento.SymbolName), t => t.SymbolName, (t, value) => t.SymbolName = value);
            MapAsCollection(nameof(WatchlistSymbolTradingIntervalsMemento.TradingIntervals), t => t.TradingIntervals,
                (t, value) => t.TradingIntervals = value);
            MapAsCollection(nameof(WatchlistSymbolTradingIntervalsMemento.Holidays), t => t.Holidays, (t, value) => t.Holidays = value);
            Map(nameof(WatchlistSymbolTradingIntervalsMemento.ScheduleTimeZoneId), t => t.ScheduleTimeZoneId,
                (t, value) => t.ScheduleTimeZoneId = value);
            Map(nameof(WatchlistSymbolTradingIntervalsMemento.MarketIsAlwaysOpen), t => t.MarketIsAlwaysOpen,
                (t, value) => t.MarketIsAlwaysOpen = value);
            MapAsReference(nameof(WatchlistSymbolTradingIntervalsMemento.FuturesSettings), t => t.FuturesSettings, (t, value) => t.FuturesSettings = value);
        }
    }
}
