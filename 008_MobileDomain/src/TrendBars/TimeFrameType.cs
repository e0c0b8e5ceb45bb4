/*
 * Four groups of time frames, numbered 0 to 3 in declared order.
 */
namespace Mobile.Domain.TrendBars
{
	public enum TimeFrameType
	{
		MinutesTimeFrame,
		HoursTimeFrame,
		DaysTimeFrame,
		LargeTimeFrame
	}
}
