/*
 * Holds a start and an end instant, with extension methods that test whether an instant or another
 * interval overlaps it and that narrow it to a new instant. Every comparison uses the instants'
 * UTC values.
 */
namespace Mobile.Domain.Time;

public class DateTimeWithTimeZoneInterval : IDateTimeWithTimeZoneInterval
{
	protected DateTimeWithTimeZoneInterval()
	{
	}

	public DateTimeWithTimeZoneInterval(DateTimeWithTimeZone startTime, DateTimeWithTimeZone endTime)
	{
		StartTime = startTime;
		EndTime = endTime;
	}

	public DateTimeWithTimeZone StartTime { get; protected init; }

	public DateTimeWithTimeZone EndTime { get; protected init; }
}

public static class DateTimeWithTimeZoneIntervalExtensions
{
	public static bool ContainsDateTime(this IDateTimeWithTimeZoneInterval interval, DateTimeWithTimeZone dateTime)
	{
		// Both bounds are inclusive, so an instant equal to StartTime or EndTime counts as inside.
		return dateTime >= interval.StartTime && dateTime <= interval.EndTime;
	}

	public static IDateTimeWithTimeZoneInterval TrimStartTimeBy(this IDateTimeWithTimeZoneInterval interval,
		DateTimeWithTimeZone dateTime)
	{
		// Only an instant at or after StartTime moves the start. An earlier one returns the same
		// interval object unchanged.
		if (dateTime >= interval.StartTime)
		{
			IDateTimeWithTimeZoneInterval newInterval =
				new DateTimeWithTimeZoneInterval(dateTime, interval.EndTime);
			return newInterval;
		}

		return interval;
	}
	
	public static IDateTimeWithTimeZoneInterval TrimEndTimeBy(this IDateTimeWithTimeZoneInterval interval,
		DateTimeWithTimeZone dateTime)
	{
		if (dateTime <= interval.EndTime)
		{
			IDateTimeWithTimeZoneInterval newInterval =
				new DateTimeWithTimeZoneInterval(interval.StartTime, dateTime);
			return newInterval;
		}

		return interval;
	}


	public static bool Intersects(this IDateTimeWithTimeZoneInterval interval1, IDateTimeWithTimeZoneInterval interval2)
	{
		// Touching intervals count as intersecting: if the first ends exactly when the second
		// starts, both comparisons hold.
		return interval1.EndTime >= interval2.StartTime && interval1.StartTime <= interval2.EndTime;
	}
}
