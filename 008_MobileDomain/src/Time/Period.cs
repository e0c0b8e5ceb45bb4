namespace Mobile.Domain.Time
{
	using System;
	using Core.Tools.Time;

	/// <summary>
	/// Interval of time data.
	/// </summary>
	public class Period : IPeriod
	{
		/// <summary>
		/// Dates are stored as given. The timestamps are recomputed from them on every read.
		/// </summary>
		public Period(DateTime fromDate, DateTime toDate)
		{
			FromDate = fromDate;
			ToDate = toDate;
		}

		/// <summary>
		/// Starting date of interval.
		/// </summary>
		public DateTime FromDate { get; }

		/// <summary>
		/// Starting time of interval in milliseconds since 1970 Unix epoch.
		/// </summary>
		public long FromTimestamp => UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(FromDate);

		/// <summary>
		/// Ending date of interval.
		/// </summary>
		public DateTime ToDate { get; }

		/// <summary>
		/// Ending time of interval in milliseconds since 1970 Unix epoch.
		/// </summary>
		public long ToTimestamp => UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(ToDate);
	}
}
