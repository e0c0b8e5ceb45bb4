namespace Core.Tools.Extensions;

public static class TimeSpanExtensions
{
    /// <summary>
    /// A duration as logs show it: "850 ms" below a second, "12.345 s" below a minute, and
    /// "1:02:03.456" (hours:minutes:seconds) above, with days in front from a day on.
    /// </summary>
    public static string ToLogsDisplayString(this TimeSpan timeSpan)
    {
        var culture = global::System.Globalization.CultureInfo.InvariantCulture;

        if (timeSpan.Duration() < TimeSpan.FromSeconds(1))
        {
            return ((long)timeSpan.TotalMilliseconds).ToString(culture) + " ms";
        }

        if (timeSpan.Duration() < TimeSpan.FromMinutes(1))
        {
            return timeSpan.TotalSeconds.ToString("0.000", culture) + " s";
        }

        return timeSpan.Duration() < TimeSpan.FromDays(1)
            ? timeSpan.ToString(@"h\:mm\:ss\.fff", culture)
            : timeSpan.ToString(@"d\.hh\:mm\:ss\.fff", culture);
    }

    /// <summary>
    /// A time-zone offset as a signed number of hours, with minutes only when there are some:
    /// "+2", "-3:30", "+0".
    /// </summary>
    public static string GetFormattedOffset(this TimeSpan offset)
    {
        var culture = global::System.Globalization.CultureInfo.InvariantCulture;
        var sign = offset < TimeSpan.Zero ? "-" : "+";
        var duration = offset.Duration();
        var hours = ((int)duration.TotalHours).ToString(culture);

        return duration.Minutes == 0
            ? sign + hours
            : sign + hours + ":" + duration.Minutes.ToString("00", culture);
    }

    /// <summary>
    /// The short name of a time-zone offset: "UTC+2", "UTC-3:30", "UTC+0".
    /// </summary>
    public static string GetShortOffsetName(this TimeSpan offset) => "UTC" + offset.GetFormattedOffset();
}
