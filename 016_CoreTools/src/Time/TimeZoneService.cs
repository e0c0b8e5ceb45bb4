/*
 * Looks up time zones known to the operating system.
 */
using Core.Container;

namespace Core.Tools.Time;

[Export(typeof(ITimeZoneService), InstanceKind.Singleton)]
public class TimeZoneService : ITimeZoneService
{
    public IReadOnlyCollection<TimeZoneInfo> GetSystemTimeZones() => TimeZoneInfo.GetSystemTimeZones();

    /// <summary>
    /// A null, empty or unknown id yields UTC instead of an exception, so callers always receive a
    /// usable zone.
    /// </summary>
    public TimeZoneInfo GetTimeZoneInfoById(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return TimeZoneInfo.Utc;
        }

        return TimeZoneInfo.TryFindSystemTimeZoneById(id, out var timeZone) ? timeZone : TimeZoneInfo.Utc;
    }
}
