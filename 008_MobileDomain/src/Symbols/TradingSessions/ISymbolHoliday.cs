/*
 * Named holiday interval that can recur and that carries the time zone it was scheduled in.
 */
using Mobile.Domain.Time;
using System;

namespace Mobile.Domain.Symbols.TradingSessions
{
    public interface ISymbolHoliday : IDateTimeWithTimeZoneInterval
    {
        string Name { get; }

        bool IsRecurring { get; }

        TimeZoneInfo ScheduledTimeZone { get; }
    }
}
