namespace Core.Tools.Extensions;

public static class TimeZoneInfoExtensions
{
    /// <summary>
    /// The zone's offset from UTC now.
    /// </summary>
    public static TimeSpan GetUtcOffset(this TimeZoneInfo timeZone) => timeZone.GetUtcOffset(DateTime.UtcNow);
}
