namespace Core.Tools.Extensions;

/// <summary>
/// Reads a number as a duration: 3.Seconds() is three seconds.
/// </summary>
public static class NumberToTimeSpanExtensions
{
    public static TimeSpan Milliseconds(this int value) => TimeSpan.FromMilliseconds(value);

    public static TimeSpan Milliseconds(this double value) => TimeSpan.FromMilliseconds(value);

    public static TimeSpan Seconds(this int value) => TimeSpan.FromSeconds(value);

    public static TimeSpan Seconds(this double value) => TimeSpan.FromSeconds(value);

    public static TimeSpan Second(this int value) => TimeSpan.FromSeconds(value);

    public static TimeSpan Minutes(this int value) => TimeSpan.FromMinutes(value);

    public static TimeSpan Minutes(this double value) => TimeSpan.FromMinutes(value);

    public static TimeSpan Minute(this int value) => TimeSpan.FromMinutes(value);

    public static TimeSpan Hours(this int value) => TimeSpan.FromHours(value);

    public static TimeSpan Hours(this double value) => TimeSpan.FromHours(value);

    public static TimeSpan Hour(this int value) => TimeSpan.FromHours(value);

    // Days and Day of an int come from Mobile.Domain.Time.TimeSpanBuilder; defining them here too
    // makes calls ambiguous where both namespaces are imported.
}
