namespace Core.Tools.Time;

/// <summary>
/// Conversions between UTC DateTime values and Unix time (milliseconds or seconds since
/// 1970-01-01 UTC), the form the servers use.
/// </summary>
public static class UnixTimeFormatHelper
{
    public static readonly DateTime Min = new(1970, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// The last instant a millisecond timestamp can be converted from (9999-12-31).
    /// </summary>
    public static readonly DateTime Max = DateTime.SpecifyKind(DateTime.MaxValue, DateTimeKind.Utc);

    public static DateTime GetDateTimeFromMilliseconds(this long millisecondsFrom1970) => Min.AddMilliseconds(millisecondsFrom1970);

    public static DateTime GetDateTimeFromMilliseconds(this ulong millisecondsFrom1970) => Min.AddMilliseconds(millisecondsFrom1970);

    public static DateTime GetDateTimeFromMilliseconds(this double millisecondsFrom1970) => Min.AddMilliseconds(millisecondsFrom1970);

    public static DateTime GetDateTimeFromSeconds(this long secondsFrom1970) => Min.AddSeconds(secondsFrom1970);

    public static DateTime GetDateTimeFromSeconds(this ulong secondsFrom1970) => Min.AddSeconds(secondsFrom1970);

    public static DateTime GetDateTimeFromSeconds(this double secondsFrom1970) => Min.AddSeconds(secondsFrom1970);

    public static DateTime GetDateTimeFromMinutes(this long minutesFrom1970) => Min.AddMinutes(minutesFrom1970);

    /// <summary>
    /// Dates before 1970 give negative values.
    /// </summary>
    public static long GetTotalMillisecondsFrom1970(this DateTime dateTime) => checked((long)(ToUtc(dateTime) - Min).TotalMilliseconds);

    public static long GetTotalSecondsFrom1970(this DateTime dateTime) => checked((long)(ToUtc(dateTime) - Min).TotalSeconds);

    /// <summary>
    /// Clamps a date into the range Unix timestamps can express: earlier than 1970 gives Min.
    /// </summary>
    public static DateTime CorrectMinMaxUnixDateTime(DateTime dateTime)
    {
        var utc = ToUtc(dateTime);
        if (utc < Min)
        {
            return Min;
        }

        return utc > Max ? Max : dateTime;
    }

    private static DateTime ToUtc(DateTime dateTime) => dateTime.Kind switch
    {
        DateTimeKind.Local => dateTime.ToUniversalTime(),
        DateTimeKind.Unspecified => DateTime.SpecifyKind(dateTime, DateTimeKind.Utc),
        _ => dateTime
    };
}
