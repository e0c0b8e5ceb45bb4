namespace Core.Tools.Time;

public interface ITimeZoneService
{
    IReadOnlyCollection<TimeZoneInfo> GetSystemTimeZones();

    /// <summary>
    /// The time zone with the id; UTC for an unknown or empty id.
    /// </summary>
    TimeZoneInfo GetTimeZoneInfoById(string id);
}
