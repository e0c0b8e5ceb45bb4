/*
 * Keeps a persisted copy of the schedule data of the current watchlist symbols, keyed by symbol
 * name in the injected root memento. SetTradingIntervalsCacheAsync replaces the whole set: it
 * detaches from the previous symbols, rebuilds the dictionary from the new ones, subscribes to
 * their five change events and saves. Each change handler then rewrites one field of the entry for
 * the reported name and saves again. GetTradingIntervalsMemento reads entries back, and Dispose
 * detaches from the symbols last set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Persistence;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.TradingSessions;

namespace Mobile.Domain.Watchlist
{
    [Core.Container.Export(typeof(IWatchlistSymbolsTradingIntervalsCacheService))]
    public class WatchlistSymbolsTradingIntervalsCacheService: IWatchlistSymbolsTradingIntervalsCacheService, IDisposable
    {
        /// <summary>
        /// Shared root memento; saving passes only its type to the persistence service, never this
        /// reference.
        /// </summary>
        private readonly WatchlistSymbolsTradingIntervalsMemento _memento;
        private readonly IPersistenceService _persistenceService;

        /// <summary>
        /// Symbols whose events are subscribed, kept so the next set or Dispose can detach them; it
        /// starts empty, so the first detach does nothing.
        /// </summary>
        private ISymbol[] _currentSymbols = Array.Empty<ISymbol>();

        public WatchlistSymbolsTradingIntervalsCacheService(WatchlistSymbolsTradingIntervalsMemento memento, IPersistenceService persistenceService)
        {
            _memento = memento;
            _persistenceService = persistenceService;
        }

        public WatchlistSymbolTradingIntervalsMemento? GetTradingIntervalsMemento(string symbolName)
        {
            // Returns null for a name with no entry.
            return _memento.TradingIntervalsPerSymbols.GetValueOrDefault(symbolName);
        }

        public Task SetTradingIntervalsCacheAsync(IEnumerable<ISymbol> symbols)
        {
            // Detach before replacing the array; otherwise the old symbols would keep firing
            // handlers and could no longer be detached.
            UnsubscribeFromCurrentSymbolsChanges();
            // Materialised once, so the caller's sequence is enumerated a single time and the same
            // symbols are later detached.
            _currentSymbols = symbols.ToArray();

            // A new dictionary rather than the old one, so entries for symbols that left the list
            // are dropped.
            _memento.TradingIntervalsPerSymbols = new Dictionary<string, WatchlistSymbolTradingIntervalsMemento>();
            foreach (var symbol in _currentSymbols)
            {
                AddTradingIntervalsToMemento(symbol);
                SubscribeToSymbolChanges(symbol);
            }

            // The save task is returned to the caller, unlike the handlers below, which discard
            // theirs.
            return SaveChangesAsync();
        }

        private void AddTradingIntervalsToMemento(ISymbol symbol)
        {
            var tradingIntervals = symbol.TradingIntervals
                .Select(tradingInterval => new SymbolTradingIntervalMemento
                {
                    StartSecond = tradingInterval.StartSecond,
                    EndSecond = tradingInterval.EndSecond
                }).ToArray();

            // Holiday times are stored as UTC DateTime values together with the holiday's own time
            // zone id.
            var holidays = symbol.Holidays.Select(holiday => new SymbolHolidayMemento
            {
                Name = holiday.Name,
                IsRecurring = holiday.IsRecurring,
                ScheduledTimeZoneId = holiday.ScheduledTimeZone.Id,
                StartTimeInUtc = holiday.StartTime.DateTimeInUtc,
                EndTimeInUtc = holiday.EndTime.DateTimeInUtc,
            }).ToArray();

            WatchlistSymbolTradingIntervalsMemento symbolTradingIntervalsMemento = new WatchlistSymbolTradingIntervalsMemento
            {
                SymbolName = symbol.Name,
                ScheduleTimeZoneId = symbol.ScheduleTimeZone.Id,
                TradingIntervals = tradingIntervals,
                Holidays = holidays,
                MarketIsAlwaysOpen = symbol.MarketIsAlwaysOpen,
                FuturesSettings = new SymbolFuturesSettingsMemento
                {
                    ExpirationDateTimeMinutesUtc = symbol.FuturesSettings.ExpirationDateTimeMinutesUtc
                }
            };
            // Indexer assignment: if two symbols share a name, the later one's entry replaces the
            // earlier, though both stay subscribed.
            _memento.TradingIntervalsPerSymbols[symbol.Name] = symbolTradingIntervalsMemento;
        }

        public void Dispose()
        {
            UnsubscribeFromCurrentSymbolsChanges();
        }

        private void UnsubscribeFromCurrentSymbolsChanges()
        {
            foreach (var symbol in _currentSymbols)
            {
                // Each line removes the same method-group handler added in
                // SubscribeToSymbolChanges, so the two lists must stay in step.
                symbol.ScheduleTimeZoneChanged -= OnSymbolScheduleTimeZoneChanged;
                symbol.TradingIntervalsChanged -= OnSymbolTradingIntervalsChanged;
                symbol.HolidaysChanged -= OnSymbolHolidaysChanged;
                symbol.FuturesSettingsChanged -= OnFuturesSettingsChanged;
                symbol.MarketIsAlwaysOpenChanged -= OnMarketIsAlwaysOpenChanged;
            }
        }

        private void SubscribeToSymbolChanges(ISymbol symbol)
        {
            symbol.ScheduleTimeZoneChanged += OnSymbolScheduleTimeZoneChanged;
            symbol.TradingIntervalsChanged += OnSymbolTradingIntervalsChanged;
            symbol.HolidaysChanged += OnSymbolHolidaysChanged;
            symbol.FuturesSettingsChanged += OnFuturesSettingsChanged;
            symbol.MarketIsAlwaysOpenChanged += OnMarketIsAlwaysOpenChanged;
        }

        private void OnSymbolHolidaysChanged(string symbolName, IEnumerable<ISymbolHoliday> holidays)
        {
            // Events for names without an entry are ignored and nothing is saved, as in each
            // handler below.
            if (!_memento.TradingIntervalsPerSymbols.TryGetValue(symbolName, out WatchlistSymbolTradingIntervalsMemento? symbolMemento))
            {
                return;
            }

            symbolMemento.Holidays = holidays.Select(h => new SymbolHolidayMemento
            {
                Name = h.Name,
                IsRecurring = h.IsRecurring,
                ScheduledTimeZoneId = h.ScheduledTimeZone.Id,
                StartTimeInUtc = h.StartTime.DateTimeInUtc,
                EndTimeInUtc = h.EndTime.DateTimeInUtc,
            }).ToArray();

            // The returned task is discarded, so the handler returns before the save finishes.
            SaveChangesAsync();
        }

        private void OnSymbolTradingIntervalsChanged(string symbolName, IEnumerable<ISymbolTradingInterval> tradingIntervals)
        {
            if (!_memento.TradingIntervalsPerSymbols.TryGetValue(symbolName, out WatchlistSymbolTradingIntervalsMemento? symbolMemento))
            {
                return;
            }

            symbolMemento.TradingIntervals = tradingIntervals.Select(ti => new SymbolTradingIntervalMemento
            {
                StartSecond = ti.StartSecond,
                EndSecond = ti.EndSecond
            }).ToArray();

            SaveChangesAsync();
        }

        private void OnSymbolScheduleTimeZoneChanged(string symbolName, TimeZoneInfo scheduleTimeZone)
        {
            if (!_memento.TradingIntervalsPerSymbols.TryGetValue(symbolName, out WatchlistSymbolTradingIntervalsMemento? symbolMemento))
            {
                return;
            }
            symbolMemento.ScheduleTimeZoneId = scheduleTimeZone.Id;
            SaveChangesAsync();
        }
        
        private void OnFuturesSettingsChanged(string symbolName, SymbolFuturesSettingsBase futuresSettings)
        {
            if (!_memento.TradingIntervalsPerSymbols.TryGetValue(symbolName, out WatchlistSymbolTradingIntervalsMemento? symbolMemento))
            {
                return;
            }
            // A new settings object replaces the old one instead of being changed in place.
            symbolMemento.FuturesSettings = new SymbolFuturesSettingsMemento
            {
                ExpirationDateTimeMinutesUtc = futuresSettings.ExpirationDateTimeMinutesUtc
            };
            SaveChangesAsync();
        }
        
        private void OnMarketIsAlwaysOpenChanged(string symbolName, bool marketIsAlwaysOpen)
        {
            if (!_memento.TradingIntervalsPerSymbols.TryGetValue(symbolName, out WatchlistSymbolTradingIntervalsMemento? symbolMemento))
            {
                return;
            }

            symbolMemento.MarketIsAlwaysOpen = marketIsAlwaysOpen;
            SaveChangesAsync();
        }

        private Task SaveChangesAsync()
        {
            // Every save, from any handler, is requested by the root memento's type rather than
            // per symbol.
            return _persistenceService.SaveMementoByTypeAsync(_memento.GetType());
        }
    }
}
