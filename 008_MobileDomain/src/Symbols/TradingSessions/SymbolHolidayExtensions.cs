using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Time;

namespace Mobile.Domain.Symbols.TradingSessions
{
    public static class SymbolHolidayExtensions
    {
        /// <summary>
        /// The dates the holiday covers near the given year: a one-off holiday as it is, a
        /// recurring one moved to the year before, the year itself and the year after.
        /// </summary>
        public static IEnumerable<IDateTimeWithTimeZoneInterval> GetIntervalsAround(this ISymbolHoliday holiday, int year)
        {
            if (!holiday.IsRecurring)
            {
                yield return holiday;
                yield break;
            }

            for (var y = year - 1; y <= year + 1; y++)
            {
                var start = holiday.StartTime.MoveToYear(y);
                // The end moves by the same number of years, so a holiday spanning New Year keeps
                // its length.
                var end = holiday.EndTime.MoveToYear(y + (holiday.EndTime.DateTimeInUtc.Year - holiday.StartTime.DateTimeInUtc.Year));
                yield return new DateTimeWithTimeZoneInterval(start, end);
            }
        }

        /// <summary>
        /// The earliest holiday period that contains the time or starts after it, or null.
        /// </summary>
        public static IDateTimeWithTimeZoneInterval TryToGetNearestHolidayIntervalStartingFromDate(
            this IEnumerable<ISymbolHoliday> holidays, DateTimeWithTimeZone time)
        {
            return holidays
                .SelectMany(h => h.GetIntervalsAround(time.DateTimeInUtc.Year))
                .Where(i => i.EndTime > time)
                .OrderBy(i => i.StartTime)
                .FirstOrDefault();
        }

        /// <summary>
        /// The first part of the interval that no holiday covers, or null when holidays cover all of
        /// it. For example, a 09:00-17:00 session with a holiday from 08:00 to 12:00 gives 12:00-17:00.
        /// </summary>
        public static IDateTimeWithTimeZoneInterval TryToGetFreeFromHolidaysSubInterval(
            this IEnumerable<ISymbolHoliday> holidays, IDateTimeWithTimeZoneInterval interval)
        {
            var covering = holidays
                .SelectMany(h => h.GetIntervalsAround(interval.StartTime.DateTimeInUtc.Year)
                    .Concat(h.GetIntervalsAround(interval.EndTime.DateTimeInUtc.Year)))
                .Where(h => h.EndTime > interval.StartTime && h.StartTime < interval.EndTime)
                .OrderBy(h => h.StartTime)
                .ToArray();

            var cursor = interval.StartTime;
            foreach (var holiday in covering)
            {
                if (holiday.StartTime > cursor)
                {
                    return new DateTimeWithTimeZoneInterval(cursor, holiday.StartTime);
                }

                if (holiday.EndTime > cursor)
                {
                    cursor = holiday.EndTime;
                }

                if (cursor >= interval.EndTime)
                {
                    return null;
                }
            }

            return cursor < interval.EndTime ? new DateTimeWithTimeZoneInterval(cursor, interval.EndTime) : null;
        }
    }
}
