using System;
using Mobile.Domain.Time;

namespace Mobile.Domain.Symbols.TradingSessions
{
    public static class SymbolTradingIntervalExtensions
    {
        /// <summary>
        /// True when the second of the week lies in the interval: the start included, the end not.
        /// </summary>
        public static bool IsInside(this ISymbolTradingInterval interval, int secondOfWeek)
        {
            return secondOfWeek >= interval.StartSecond && secondOfWeek < interval.EndSecond;
        }

        /// <summary>
        /// The dates the interval covers in the week that starts at startOfWeek. Seconds count wall
        /// clock time of the schedule time zone, so a daylight saving change inside the week does
        /// not shift the session.
        /// </summary>
        public static IDateTimeWithTimeZoneInterval GetDateTimeInterval(this ISymbolTradingInterval interval,
            DateTimeWithTimeZone startOfWeek)
        {
            return new DateTimeWithTimeZoneInterval(
                AddWallClockSeconds(startOfWeek, interval.StartSecond),
                AddWallClockSeconds(startOfWeek, interval.EndSecond));
        }

        private static DateTimeWithTimeZone AddWallClockSeconds(DateTimeWithTimeZone start, int seconds)
        {
            var wanted = TimeSpan.FromSeconds(seconds);
            var result = start.Add(wanted);
            // Add moves the instant; when the zone's offset changed on the way, the wall clock moved
            // by a different amount, which is corrected here.
            var drift = (result.DateTime - start.DateTime) - wanted;
            return drift == TimeSpan.Zero ? result : result.Add(-drift);
        }
    }
}
