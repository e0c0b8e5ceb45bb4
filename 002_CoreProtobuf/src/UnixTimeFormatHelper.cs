/*
 * Extension methods that convert between DateTime values and counts of milliseconds since the Unix
 * epoch in UTC.
 */
using System;
using System.Diagnostics;

namespace Core.Protobuf
{
    [DebuggerStepThrough]
    internal static class UnixTimeFormatHelper
    {
        public static readonly DateTime Min = new(1970, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime GetDateTimeFromMilliseconds(this long millisecondsFrom1970)
        {
            // Negative counts give times before 1970. A result outside the DateTime range throws.
            return Min.AddMilliseconds(millisecondsFrom1970);
        }
        public static DateTime GetDateTimeFromMilliseconds(this ulong millisecondsFrom1970)
        {
            return Min.AddMilliseconds(millisecondsFrom1970);
        }

        public static long GetTotalMillisecondsFrom1970(this DateTime dateTime)
        {
            // The Kind of dateTime is not converted before subtracting. Fractions truncate toward
            // zero, so 1500.7 ms gives 1500.
            return checked((long)(dateTime - Min).TotalMilliseconds);
        }
    }
}
