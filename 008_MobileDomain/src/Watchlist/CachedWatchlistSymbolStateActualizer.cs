/*
 * Recomputes whether a watchlist symbol's market is open from cached trading-interval data and
 * changes only the open/closed half of its SymbolState. GetActualizedSymbolState fetches the
 * cached memento for the symbol and rebuilds a SymbolTradingSessionPayload from it, resolving time
 * zone ids through the time-zone service. It then asks the trading sessions service whether the
 * market is open at the local UTC time paired with the schedule time zone. The answer is mapped
 * onto the current state, and the trading-permission part of that state is kept.
 */
using Core.Container;
using Core.Tools.Time;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.Domain.Time;

namespace Mobile.Domain.Watchlist;

[Export(InstanceKind.Dependency, typeof(ICachedWatchlistSymbolStateActualizer))]
public class CachedWatchlistSymbolStateActualizer : ICachedWatchlistSymbolStateActualizer
{
    private readonly IWatchlistSymbolsTradingIntervalsCacheService _watchlistSymbolsTradingIntervalsCacheService;
    private readonly ITradingSessionsService _tradingSessionsService;
    private readonly ILocalTimeService _localTimeService;
    private readonly ITimeZoneService _timeZoneService;

    public CachedWatchlistSymbolStateActualizer(IWatchlistSymbolsTradingIntervalsCacheService watchlistSymbolsTradingIntervalsCacheService,
        ITradingSessionsService tradingSessionsService, ILocalTimeService localTimeService, ITimeZoneService timeZoneService)
    {
        _watchlistSymbolsTradingIntervalsCacheService = watchlistSymbolsTradingIntervalsCacheService;
        _tradingSessionsService = tradingSessionsService;
        _localTimeService = localTimeService;
        _timeZoneService = timeZoneService;
    }

    public SymbolState GetActualizedSymbolState(string symbolName, SymbolState currentSymbolState)
    {
        var tradingIntervalsMemento = _watchlistSymbolsTradingIntervalsCacheService.GetTradingIntervalsMemento(symbolName);

        // With no cached memento the market counts as closed, so TradingEnabledAndMarketOpen
        // becomes TradingEnabledAndMarketClose and closed states stay as they are.
        if (tradingIntervalsMemento == null)
        {
            return GetUpdatedSymbolState(currentSymbolState, false);
        }

        var tradingSessionPayload = CreateSymbolTradingSessionPayloadFromMemento(tradingIntervalsMemento);
        // The UTC clock reading is paired with the payload's schedule time zone, which the session
        // check receives together with the intervals.
        var currentUtcTime = DateTimeWithTimeZone.CreateFromUtc(_localTimeService.LocalUtcNow, tradingSessionPayload.ScheduleTimeZone);
        var isMarketOpen = _tradingSessionsService.IsMarketOpen(tradingSessionPayload, currentUtcTime);

        return GetUpdatedSymbolState(currentSymbolState, isMarketOpen);
    }

    /// <summary>
    /// Only four permission kinds have open and close variants, and each switches to its
    /// counterpart when the flag disagrees. For example, CloseOnlyAndMarketOpen with false gives
    /// CloseOnlyAndMarketClose, while CloseOnlyAndMarketClose with false falls to the default.
    /// Matching states and any other state are returned unchanged.
    /// </summary>
    private static SymbolState GetUpdatedSymbolState(SymbolState currentSymbolState, bool isMarketOpen) =>
        currentSymbolState switch
        {
            SymbolState.CloseOnlyAndMarketClose when isMarketOpen => SymbolState.CloseOnlyAndMarketOpen,
            SymbolState.TradingEnabledAndMarketClose when isMarketOpen => SymbolState.TradingEnabledAndMarketOpen,
            SymbolState.ShortTradingDisabledAndMarketClose when isMarketOpen => SymbolState.ShortTradingDisabledAndMarketOpen,
            SymbolState.CloseOnlyForAccountAndMarketClose when isMarketOpen => SymbolState.CloseOnlyForAccountAndMarketOpen,
            SymbolState.CloseOnlyAndMarketOpen when !isMarketOpen => SymbolState.CloseOnlyAndMarketClose,
            SymbolState.TradingEnabledAndMarketOpen when !isMarketOpen => SymbolState.TradingEnabledAndMarketClose,
            SymbolState.ShortTradingDisabledAndMarketOpen when !isMarketOpen => SymbolState.ShortTradingDisabledAndMarketClose,
            SymbolState.CloseOnlyForAccountAndMarketOpen when !isMarketOpen => SymbolState.CloseOnlyForAccountAndMarketClose,
            _ => currentSymbolState
        };

    /// <summary>
    /// Intervals are copied by start and end second, and each holiday is rebuilt from its UTC dates
    /// with its own time zone resolved by id. The Select calls are deferred, so those lookups run
    /// whenever the sequences are enumerated, not here.
    /// </summary>
    private SymbolTradingSessionPayload CreateSymbolTradingSessionPayloadFromMemento(
        WatchlistSymbolTradingIntervalsMemento memento) =>
        new()
        {
            MarketIsAlwaysOpen = memento.MarketIsAlwaysOpen,
            TradingIntervals = memento.TradingIntervals.Select(i =>
                new SymbolTradingInterval(i.StartSecond, i.EndSecond)),
            Holidays = memento.Holidays.Select(h => SymbolHoliday.CreateFromUtcDates(h.Name,
                h.StartTimeInUtc, h.EndTimeInUtc,
                h.IsRecurring, timeZoneInfo: _timeZoneService.GetTimeZoneInfoById(h.ScheduledTimeZoneId))),
            FuturesExpirationDateTimeMinutesUtc = memento.FuturesSettings.ExpirationDateTimeMinutesUtc,
            ScheduleTimeZone = _timeZoneService.GetTimeZoneInfoById(memento.ScheduleTimeZoneId)
        };
}
