/*
 * Answers trading-session questions for a symbol without taking a time argument, unlike
 * ITradingSessionsService. It tells whether the market is open and whether an interval is the
 * current or the next one. It also gives the time until the next session or until closing, the
 * start of the next session, an interval's concrete dates, and the holidays over a given number of
 * days. The calculator reports its readiness.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Time;
using System;
using System.Collections.Generic;

namespace Mobile.Domain.Symbols.TradingSessions
{
    public interface ITradingSessionsCalculator : IReadyStatusProvider
    {
        bool IsMarketOpenNow(ISymbol symbol);
        bool IsCurrentTradingIntervalForNow(ISymbol symbol, ISymbolTradingInterval interval);
        bool IsNextOpenTradingIntervalForNow(ISymbol symbol, ISymbolTradingInterval interval);
        TimeSpan GetTimeTillNextSession(ISymbol symbol);
        TimeSpan GetTimeTillCurrentSessionClosing(ISymbol symbol);
        DateTimeWithTimeZone GetStartTimeOfNextSession(ISymbol symbol);
        IDateTimeWithTimeZoneInterval GetSymbolTradingIntervalDateTimes(ISymbol symbol, ISymbolTradingInterval interval);
        IEnumerable<ISymbolHoliday> GetHolidaysForTheNextDays(ISymbol symbol, int daysCount);
    }
}
