/*
 * Small helpers for DateTimeKey, which pairs a DateTime with an offset.
 */
using System;
using Mobile.Domain.TrendBars;

namespace Mobile.Domain.Extensions
{
	public static class DateTimeWithIndexExtensions
	{
		public static DateTimeKey ToDateTimeWithZeroOffset(this DateTime dateTime) =>
			new DateTimeKey(dateTime, 0);
		
		/// <summary>
		/// Shifts only the time and keeps the offset unchanged.
		/// </summary>
		public static DateTimeKey AddMinutes(this DateTimeKey dateTimeKey, double minutes) =>
			new DateTimeKey(dateTimeKey.DateTime.AddMinutes(minutes), dateTimeKey.Offset);
		
		/// <summary>
		/// Returns the ticks of the DateTime alone; the offset plays no part.
		/// </summary>
		public static long Ticks(this DateTimeKey dateTimeKey) =>
			dateTimeKey.DateTime.Ticks;
	}
}
