/*
 * Carries a symbol's trading-session inputs as init-only values. Intervals and holidays default to
 * empty arrays; the time zone has no default and may stay null.
 */
using System;
using System.Collections.Generic;

namespace Mobile.Domain.Symbols.TradingSessions
{
    public class SymbolTradingSessionPayload : ISymbolTradingSessionPayload
    {
        public bool MarketIsAlwaysOpen { get; init; }

        public DateTime? FuturesExpirationDateTimeMinutesUtc { get; init; }

        public TimeZoneInfo ScheduleTimeZone { get; init; }

        public IEnumerable<ISymbolTradingInterval> TradingIntervals { get; init; } = Array.Empty<ISymbolTradingInterval>();

        public IEnumerable<ISymbolHoliday> Holidays { get; init; } = Array.Empty<ISymbolHoliday>();
    }
}
