/*
 * Maps UTC times to global bar indices and back for a timeframe whose bars exist only in trading
 * hours. CreateWeekIndex first builds an ascending list of bar open offsets within one week from
 * trading intervals. BarIndexGlobal and BarDateGlobal then count whole weeks since a shifted
 * epoch, multiply by the bars per week and add the position in that list. Both directions apply
 * the same shift of 7h plus the New York offset, so they invert each other for bar open times.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.Domain.Extensions
{
	public static class ExtrapolationBarsExtensions
	{
		private const long WeekTicks = 7 * 24 * 60 * 60 * 1000 * 10000L;
		
		public static TimeSpan ToGlobalStartTrading(this DateTime utc, TimeSpan newYorkUtcOffset) =>
			utc - DateTime.MinValue.ToUniversalTime() + StartTradingZeroOffset(newYorkUtcOffset);
		
		/// <summary>
		/// Inverse of ToGlobalStartTrading for the same newYorkUtcOffset.
		/// </summary>
		public static DateTime FromGlobalStartTrading(this TimeSpan alignmentDateUtcTicks, TimeSpan newYorkUtcOffset) =>
			DateTime.MinValue.ToUniversalTime() + (alignmentDateUtcTicks - StartTradingZeroOffset(newYorkUtcOffset));

		private static TimeSpan StartTradingZeroOffset(TimeSpan newYorkUtcOffset) =>
			TimeSpan.FromHours(7) + newYorkUtcOffset;

		/// <summary>
		/// Checked arithmetic throws OverflowException instead of wrapping for extreme dates.
		/// </summary>
		public static long BarIndexGlobal(this List<TimeSpan> weekIndex, DateTime utc, TimeSpan newYorkUtcOffset)
		{
			var utcInTotalTicks = utc.ToGlobalStartTrading(newYorkUtcOffset).Ticks;

			// Despite its name, dayOfUtc holds the count of whole weeks.
			var dayOfUtc = utcInTotalTicks / WeekTicks;
			var dateInWeekTicks = utcInTotalTicks % WeekTicks;

			return checked(dayOfUtc * weekIndex.Count
			               + BarIndexInWeek(weekIndex, TimeSpan.FromTicks(dateInWeekTicks)));
		}
		
		/// <summary>
		/// For index 250 with 120 bars a week: 2 weeks and position 10. A negative index gives a
		/// negative remainder, which the list indexer rejects.
		/// </summary>
		public static DateTime BarDateGlobal(this List<TimeSpan> weekIndex, long barGlobalIndex, TimeSpan newYorkUtcOffset)
		{
			var indexDays = barGlobalIndex / weekIndex.Count;
			var dayInWeekIndex = checked((int)(barGlobalIndex % weekIndex.Count));
			var utcInTotalTicks = checked((WeekTicks * indexDays)
			                              + weekIndex[dayInWeekIndex].Ticks);
			return TimeSpan.FromTicks(utcInTotalTicks).FromGlobalStartTrading(newYorkUtcOffset);
		}

		/// <summary>
		/// BinarySearch needs the ascending list; a miss returns the complement of the insertion
		/// point. With [0h, 1h, 2h] and 1.5h, ~2 minus 1 gives bar 1; a time before the first entry
		/// gives -1, the previous week's last bar.
		/// </summary>
		private static long BarIndexInWeek(List<TimeSpan> weekIndex, TimeSpan dateInWeek)
		{
			var binarySearchIndex = weekIndex.BinarySearch(dateInWeek);
			return binarySearchIndex >= 0 ? binarySearchIndex : checked(~binarySearchIndex - 1);
		}

		/// <summary>
		/// Steps frame starts across the week and keeps each one whose half-open span overlaps an
		/// interval. With a 1h frame, an interval from 0:30 to 2:00 keeps 0h and 1h. frameTimeSpan
		/// must be positive, or the loop never advances.
		/// </summary>
		public static List<TimeSpan> CreateWeekIndex(this ICollection<TimeSpanInterval> tradingIntervals, 
			TimeSpan newYorkUtcOffset, TimeSpan timeTableUtcOffset, TimeSpan frameTimeSpan)
		{
			var tradingIntervalsList = TradingWeek(tradingIntervals, timeTableUtcOffset, newYorkUtcOffset).ToList();

			var weekIndex = new List<TimeSpan>();
			var weekTimeSpan = TimeSpan.FromTicks(WeekTicks);
			var openTime = TimeSpan.Zero;

			while(openTime < weekTimeSpan)
			{
				if (tradingIntervalsList
				    .Any(interval => interval.End > openTime
				             && interval.Start < openTime + frameTimeSpan))
				{
					weekIndex.Add(openTime);
				}
				openTime += frameTimeSpan;
			}
			return weekIndex;
		}
		
		private static IEnumerable<TimeSpanInterval> TradingWeek(ICollection<TimeSpanInterval> tradingIntervals, 
			TimeSpan timeTableUtcOffset, TimeSpan newYorkUtcOffset)
		{
			// With no intervals the whole week counts as trading, so every frame start is kept.
			if (tradingIntervals.Count == 0)
			{
				return new[] { new TimeSpanInterval(TimeSpan.Zero, TimeSpan.FromTicks(WeekTicks)) };
			}
			// With a New York offset of -5h this is 22h, and with a timetable offset of 2h the
			// shift is -24h.
			var czechUtcOffset = TimeSpan.FromHours(17) - newYorkUtcOffset;
			var offsetTradingWeek = -timeTableUtcOffset - czechUtcOffset;
			return OffsetTradingWeek(tradingIntervals, offsetTradingWeek);
		}

		/// <summary>
		/// The copies shifted by minus and plus seven days wrap intervals that cross the week
		/// boundary. An interval from 6d to 7d shifted by +4h yields 6d4h–7d and, from the earlier
		/// copy, 0–4h.
		/// </summary>
		public static IEnumerable<TimeSpanInterval> OffsetTradingWeek(this ICollection<TimeSpanInterval> tradingIntervals,
			TimeSpan offsetTradingWeek)
		{
			var previousIntervals = IntersectTradingIntervalsWithWeek(tradingIntervals, offsetTradingWeek - TimeSpan.FromDays(7));
			var currentIntervals = IntersectTradingIntervalsWithWeek(tradingIntervals, offsetTradingWeek);
			var nextIntervals = IntersectTradingIntervalsWithWeek(tradingIntervals, offsetTradingWeek + TimeSpan.FromDays(7));

			return previousIntervals.Concat(currentIntervals).Concat(nextIntervals).ToList();
		}

		private static IEnumerable<TimeSpanInterval> IntersectTradingIntervalsWithWeek(IEnumerable<TimeSpanInterval> tradingIntervals, TimeSpan offset)
		{
			return tradingIntervals
				.Select(tradeInterval => new { tradeInterval, startUtc = BoundWeek(tradeInterval.Start + offset) })
				.Select(a => new { a, endUtc = BoundWeek(a.tradeInterval.End + offset) })
				.Where(a => a.a.startUtc < a.endUtc)
				.Select(a => new TimeSpanInterval(a.a.startUtc, a.endUtc));
		}

		private static TimeSpan BoundWeek(TimeSpan value)
		{
			if (value < TimeSpan.Zero)
			{
				return TimeSpan.Zero;
			}

			var maxValue = TimeSpan.FromDays(7);
			return value > maxValue
				? maxValue
				: value;
		}
	}
}
