/*
 * Finds the next session at or after a given time. It first scans this week's intervals, starting
 * an in-progress one at the given time. It then scans each later week in turn, and in both phases
 * takes the first interval with a part not covered by holidays.
 */
using Core.Container;
using Mobile.Domain.Time;
using System;
using System.Linq;

namespace Mobile.Domain.Symbols.TradingSessions
{
    [Export(typeof(INextTradingSessionService))]
    public class NextTradingSessionService : INextTradingSessionService
    {
        public TradingSessionInfo? GetNextTradingSessionInfo(ISymbol symbol, DateTimeWithTimeZone dateTime)
        {
            // Returns early for a symbol with no intervals, since the week-by-week search below
            // would have nothing to find.
            if (symbol.TradingIntervals.Any() == false)
            {
                return null;
            }

            // The current week's search is tried first, and only if it finds nothing are later
            // weeks searched.
            return TryGetNextTradingSessionInfoOnCurrentWeek(symbol, dateTime)
                   ?? TryGetNextTradingSessionInfoOnNextWeekAndFurther(symbol, dateTime);
        }

        private static TradingSessionInfo? TryGetNextTradingSessionInfoOnCurrentWeek(ISymbol symbol, DateTimeWithTimeZone dateTime)
        {
            var tradingIntervals = symbol.TradingIntervals.ToList();
            var firstDayOfCurrentWeek = dateTime.GetStartOfTheWeek(DayOfWeek.Sunday);

            foreach (var tradingInterval in tradingIntervals)
            {
                var dateTimeInterval = tradingInterval.GetDateTimeInterval(firstDayOfCurrentWeek);

                // Intervals that have already ended this week are skipped.
                if (dateTimeInterval.EndTime <= dateTime)
                {
                    continue;
                }

                // An in-progress session is trimmed to begin at the given time instead of its
                // scheduled start.
                if (dateTimeInterval.StartTime <= dateTime)
                {
                    dateTimeInterval = dateTimeInterval.TrimStartTimeBy(dateTime);
                }

                // Null means holidays cover the whole interval, so the next interval is tried.
                var freeFromHolidaysSubInterval = symbol.Holidays.TryToGetFreeFromHolidaysSubInterval(dateTimeInterval);
                if (freeFromHolidaysSubInterval == null)
                {
                    continue;
                }

                return new TradingSessionInfo(tradingInterval, freeFromHolidaysSubInterval);
            }

            return null;
        }

        private static TradingSessionInfo TryGetNextTradingSessionInfoOnNextWeekAndFurther(ISymbol symbol, DateTimeWithTimeZone serverTime)
        {
            var tradingIntervals = symbol.TradingIntervals.ToList();
            // The search starts at the Sunday after the current week.
            var firstDayOfNextWeek = serverTime.GetStartOfTheWeek(DayOfWeek.Sunday).AddDays(7);

            // Advances seven days at a time and returns only once some interval has a part free of
            // holidays.
            while (true)
            {
                foreach (var tradingInterval in tradingIntervals)
                {
                    var dateTimeInterval = tradingInterval.GetDateTimeInterval(firstDayOfNextWeek);
                    var freeFromHolidaysInterval = symbol.Holidays.TryToGetFreeFromHolidaysSubInterval(dateTimeInterval);
                    if (freeFromHolidaysInterval != null)
                    {
                        return new TradingSessionInfo(tradingInterval, freeFromHolidaysInterval);
                    }
                }
                firstDayOfNextWeek = firstDayOfNextWeek.AddDays(7);
            }
        }
    }
}
