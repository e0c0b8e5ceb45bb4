/*
 * Interval defined by start and end times, each carrying a time zone.
 */
namespace Mobile.Domain.Time
{
    public interface IDateTimeWithTimeZoneInterval
    {
        DateTimeWithTimeZone StartTime { get; }
        DateTimeWithTimeZone EndTime { get; }
    }
}
