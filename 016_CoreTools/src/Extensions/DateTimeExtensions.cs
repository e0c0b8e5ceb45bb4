namespace Core.Tools.Extensions;

/// <summary>
/// Calendar arithmetic on DateTime. Results keep the Kind of the input unless said otherwise.
/// A week starts on Sunday for GetSecondsFromStartOfTheWeek and on Monday for ThisWeekMonday.
/// </summary>
public static class DateTimeExtensions
{
    public static DateTime BeginningOfDay(this DateTime dateTime) => dateTime.Date;

    /// <summary>
    /// The last tick of the day.
    /// </summary>
    public static DateTime EndOfDay(this DateTime dateTime) => dateTime.Date.AddDays(1).AddTicks(-1);

    /// <summary>
    /// The beginning of the day before.
    /// </summary>
    public static DateTime Yesterday(this DateTime dateTime) => dateTime.Date.AddDays(-1);

    public static DateTime ThisWeekMonday(this DateTime dateTime) => dateTime.GetStartOfTheWeekInLocal(DayOfWeek.Monday);

    public static DateTime Min(this DateTime dateTime, DateTime other) => dateTime <= other ? dateTime : other;

    public static DateTime Max(this DateTime dateTime, DateTime other) => dateTime >= other ? dateTime : other;

    public static DateTime LastWeekMonday(this DateTime dateTime) => dateTime.ThisWeekMonday().AddDays(-7);

    public static DateTime NextWeekMonday(this DateTime dateTime) => dateTime.ThisWeekMonday().AddDays(7);

    public static DateTime NextWeekSunday(this DateTime dateTime) => dateTime.ThisWeekMonday().AddDays(13);

    public static DateTime Tomorrow(this DateTime dateTime) => dateTime.Date.AddDays(1);

    /// <summary>
    /// The last tick of the day.
    /// </summary>
    public static DateTime EndOfTheDay(this DateTime dateTime) => dateTime.EndOfDay();

    /// <summary>
    /// The last tick of the Sunday that ends the Monday-based week of the date.
    /// </summary>
    public static DateTime EndOfTheWeek(this DateTime dateTime) => dateTime.ThisWeekMonday().AddDays(7).AddTicks(-1);

    /// <summary>
    /// The beginning of the latest day that is the given day of the week, today included.
    /// </summary>
    public static DateTime GetStartOfTheWeekInLocal(this DateTime dateTime, DayOfWeek firstDayOfWeek)
    {
        var daysSinceStart = ((int)dateTime.DayOfWeek - (int)firstDayOfWeek + 7) % 7;
        return dateTime.Date.AddDays(-daysSinceStart);
    }

    /// <summary>
    /// Seconds elapsed since the last Sunday 00:00.
    /// </summary>
    public static int GetSecondsFromStartOfTheWeek(this DateTime dateTime) =>
        (int)(dateTime - dateTime.GetStartOfTheWeekInLocal(DayOfWeek.Sunday)).TotalSeconds;

    public static DateTime TruncateToMonth(this DateTime dateTime) => new(dateTime.Year, dateTime.Month, 1, 0, 0, 0, dateTime.Kind);

    public static DateTime TruncateToMinutes(this DateTime dateTime) =>
        new(dateTime.Ticks - dateTime.Ticks % TimeSpan.TicksPerMinute, dateTime.Kind);

    public static DateTime TruncateToMilliseconds(this DateTime dateTime) =>
        new(dateTime.Ticks - dateTime.Ticks % TimeSpan.TicksPerMillisecond, dateTime.Kind);

    /// <summary>
    /// Reads the wall time as a time of sourceTimeZone and gives the wall time of destinationTimeZone
    /// (Kind Utc when that is UTC, Unspecified otherwise).
    /// </summary>
    public static DateTime ConvertTime(this DateTime dateTime, TimeZoneInfo sourceTimeZone, TimeZoneInfo destinationTimeZone)
    {
        var converted = TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), sourceTimeZone, destinationTimeZone);
        return destinationTimeZone.Equals(TimeZoneInfo.Utc) ? DateTime.SpecifyKind(converted, DateTimeKind.Utc) : converted;
    }

    /// <summary>
    /// Reads the wall time as a time of the zone and gives it in UTC.
    /// </summary>
    public static DateTime ConvertTimeToUtc(this DateTime dateTime, TimeZoneInfo timeZone) =>
        TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), timeZone);

    /// <summary>
    /// The wall time of the zone at the UTC time, marked Unspecified: it is a time of the given zone,
    /// which DateTimeWithTimeZone holds beside it (it refuses a Local one).
    /// </summary>
    public static DateTime ConvertTimeFromUtc(this DateTime dateTimeInUtc, TimeZoneInfo timeZone) =>
        DateTime.SpecifyKind(
            TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dateTimeInUtc, DateTimeKind.Utc), timeZone),
            DateTimeKind.Unspecified);

    /// <summary>
    /// The number of days in the month of the date, e.g. 29 for any day of February 2024.
    /// </summary>
    public static int GetDaysInMonth(this DateTime dateTime) => DateTime.DaysInMonth(dateTime.Year, dateTime.Month);

    /// <summary>
    /// The same clock time marked as UTC.
    /// </summary>
    public static DateTime ToUtcKind(this DateTime dateTime) => DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
}
