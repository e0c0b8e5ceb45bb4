/*
 * Builds a trading-session payload from the symbol's current properties and asks the trading
 * sessions service whether the market is open at the server's UTC time. The answer is cached in a
 * field that CalculateValue returns. The constructor fills that field before hooking the three
 * events, and Dispose unhooks the same three handlers.
 */
using System;
using Mobile.Domain.Time;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.TradingSessions
{
    /// <summary>
    /// Whether a symbol's market is open at the server's current time; null while the server time is
    /// unknown. Checked again every second and whenever the symbol or the server time changes; it
    /// invalidates only when the answer changes.
    /// </summary>
    public sealed class SymbolTradingSessionValueSource : ValueSourcePerDependency<bool?>
    {
        private readonly ISymbol _symbol;
        private readonly ITradingSessionsService _tradingSessionsService;
        private readonly ITimeService _timeService;
        private readonly IActiveStateClockService _clockService;
        private bool? _isMarketOpen;

        public SymbolTradingSessionValueSource(
            ISymbol symbol,
            ITradingSessionsService tradingSessionsService,
            ITimeService timeService,
            IActiveStateClockService clockService)
        {
            _symbol = symbol;
            _tradingSessionsService = tradingSessionsService;
            _timeService = timeService;
            _clockService = clockService;

            // Computed before the events are hooked, so the first read already has an answer
            // without waiting for an event.
            _isMarketOpen = GetIsMarketOpen();

            _symbol.Updated += Refresh;
            _timeService.IsReadyChanged += Refresh;
            _clockService.SecondPassed += Refresh;
        }

        protected override bool? CalculateValue() => _isMarketOpen;

        private void Refresh()
        {
            var isMarketOpen = GetIsMarketOpen();
            // Nullable comparison treats null as its own value, so going from null (time unknown)
            // to false still invalidates. Readers thus learn the market is closed as soon as the
            // server time arrives.
            if (isMarketOpen == _isMarketOpen)
            {
                return;
            }

            _isMarketOpen = isMarketOpen;
            Invalidate();
        }

        private bool? GetIsMarketOpen()
        {
            // Only the instant matters here; the payload carries the schedule time zone for the
            // service to apply.
            var serverNow = _timeService.GetServerNowInTimeZone(TimeZoneInfo.Utc);
            if (serverNow == null)
            {
                return null;
            }

            // The payload form also closes a futures symbol at its expiration.
            var payload = new SymbolTradingSessionPayload
            {
                MarketIsAlwaysOpen = _symbol.MarketIsAlwaysOpen,
                TradingIntervals = _symbol.TradingIntervals ?? Array.Empty<ISymbolTradingInterval>(),
                Holidays = _symbol.Holidays ?? Array.Empty<ISymbolHoliday>(),
                FuturesExpirationDateTimeMinutesUtc = _symbol.FuturesSettings?.ExpirationDateTimeMinutesUtc,
                ScheduleTimeZone = _symbol.ScheduleTimeZone
            };

            // Missing intervals or holidays reach the service as empty arrays rather than null.
            return _tradingSessionsService.IsMarketOpen(payload, serverNow.Value);
        }

        public override void Dispose()
        {
            _symbol.Updated -= Refresh;
            _timeService.IsReadyChanged -= Refresh;
            _clockService.SecondPassed -= Refresh;
            base.Dispose();
        }
    }
}
