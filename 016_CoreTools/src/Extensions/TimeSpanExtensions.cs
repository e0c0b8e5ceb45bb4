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
}
