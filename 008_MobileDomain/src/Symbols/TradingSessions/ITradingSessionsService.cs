/*
 * Answers trading-session questions for a symbol at a server time supplied by the caller: whether
 * the market is open (also from a raw payload), whether an interval is current or next, the time
 * until the next open session or the current closing, and the start of the next session.
 * IsNextTradingInterval takes the interval before the time, the reverse of
 * IsCurrentTradingInterval's order.
 */
using Mobile.Domain.Time;
using System;

namespace Mobile.Domain.Symbols.TradingSessions
{
    public interface ITradingSessionsService
    {
        bool IsMarketOpen(ISymbol symbol, DateTimeWithTimeZone serverTime);

        bool IsMarketOpen(ISymbolTradingSessionPayload symbolTradingSessionPayload, DateTimeWithTimeZone time);

        bool IsCurrentTradingInterval(ISymbol symbol, DateTimeWithTimeZone serverTime, ISymbolTradingInterval interval);

        bool IsNextTradingInterval(ISymbol symbol, ISymbolTradingInterval interval, DateTimeWithTimeZone serverTime);

        TimeSpan GetTimeTillNextOpenSession(ISymbol symbol, DateTimeWithTimeZone serverTime);

        TimeSpan GetTimeTillCurrentSessionClosing(ISymbol symbol, DateTimeWithTimeZone serverTime);

        DateTimeWithTimeZone GetStartTimeOfNextSession(ISymbol symbol, DateTimeWithTimeZone serverTime);
    }
}
