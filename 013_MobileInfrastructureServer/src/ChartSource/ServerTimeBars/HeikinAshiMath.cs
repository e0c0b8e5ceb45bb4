/*
 * Computes Heikin-Ashi bars from real open/high/low/close values, plus helpers for nullable
 * min/max and for reducing a series with gaps to its range and latest value.
 */
namespace Mobile.Infrastructure.Server.ChartSource.ServerTimeBars;

using System;
using System.Linq;

public static class HeikinAshiMath {
	public static double MaxNullable(double? x, double y) {
		// A null first argument falls back to the second value, so a missing running value never
		// blocks a comparison.
		if (x == null)
			return y;
		return Math.Max(x.Value, y);
	}

	public static double MinNullable(double? x, double y) {
		if (x == null)
			return y;
		return Math.Min(x.Value, y);
	}

	public static double Min(double x, double y, double z) {
		return Math.Min(Math.Min(x, y), z);
	}

	public static double Max(double x, double y, double z) {
		return Math.Max(Math.Max(x, y), z);
	}

	public static (double? MinNullable, double? MaxNullable, double? LastNullable) GetMinMaxLast(
		double?[] items
	) {
		// Null entries are skipped, so an empty or all-null array yields (null, null, null).
		var itemsWithValue = items.Where(b => b != null).Select(b => b!.Value).ToArray();

		double? min = itemsWithValue.Any() ? itemsWithValue.Min() : null;
		double? max = itemsWithValue.Any() ? itemsWithValue.Max() : null;

		double? last = items.LastOrDefault(i => i is not null);
		return (min, max, last);
	}

	public static (double NewOpen, double NewHigh, double NewLow, double NewClose)
		CalculateHeikinAshi(
			double previousHeikinAshiBarOpen,
			double previousHeikinAshiBarClose,
			double realOpen,
			double realHigh,
			double realLow,
			double realClose
		) {
		// Example: previous open 10 and close 12 give open 11; real 10/14/9/11 gives close 11 and
		// high max(14, 11, 11) = 14.
		var newHeikinAshiOpen = (previousHeikinAshiBarOpen + previousHeikinAshiBarClose) / 2;
		var newClose = (realOpen + realHigh + realLow + realClose) / 4;
		// High and low also take in the new open and close, so those values always lie inside the
		// bar's range.
		var newHigh = Max(realHigh, newHeikinAshiOpen, newClose);
		var newLow = Min(realLow, newHeikinAshiOpen, newClose);
		return (newHeikinAshiOpen, newHigh, newLow, newClose);
	}
}
