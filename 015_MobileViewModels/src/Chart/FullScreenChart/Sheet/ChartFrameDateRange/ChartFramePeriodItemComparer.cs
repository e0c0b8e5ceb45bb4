/*
 * An exported comparer that sorts period-selector items. Items that do not carry a chart frame
 * period go after those that do. Items with a period are ordered first by kind, in this order:
 * standard time frame, tick, renko, range, Heikin-Ashi. Within a kind they are ordered by value,
 * and time frames are compared by minutes.
 */
using System;
using Core.Container;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.TrendBars;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

[Export(typeof(IChartFramePeriodItemComparer))]
public sealed class ChartFramePeriodItemComparer : IChartFramePeriodItemComparer, IItemsComparer<IChartFramePeriodViewModelBase>, System.Collections.Generic.IComparer<IChartFramePeriodViewModelBase>
{
	public int Compare(IChartFramePeriodViewModelBase? x, IChartFramePeriodViewModelBase? y)
	{
		// A non-null result of 1 means x sorts after y, so items without a period move toward the
		// end.
		if (!(x is IViewModelWithChartFramePeriod viewModelWithChartFramePeriod))
		{
			return 1;
		}
		if (!(y is IViewModelWithChartFramePeriod viewModelWithChartFramePeriod2))
		{
			return -1;
		}
		ChartFramePeriod chartFramePeriod = viewModelWithChartFramePeriod.ChartFramePeriod;
		ChartFramePeriod chartFramePeriod2 = viewModelWithChartFramePeriod2.ChartFramePeriod;
		int num = ToOrder(chartFramePeriod);
		int num2 = ToOrder(chartFramePeriod2);
		// Kinds differ, so the kind rank decides. For example, tick (1) against renko (2) gives
		// -1, and the tick item comes first.
		if (num != num2)
		{
			return num.CompareTo(num2);
		}
		int num6;
		// Both periods are the same kind here, so each 'as' cast of the second period matches the
		// branch taken for the first.
		if (!(chartFramePeriod is StandardTimeFramePeriod standardTimeFramePeriod))
		{
			if (!(chartFramePeriod is HeikinAshiTimeFramePeriod heikinAshiTimeFramePeriod))
			{
				if (!(chartFramePeriod is TickFramePeriod tickFramePeriod))
				{
					if (!(chartFramePeriod is RangeFramePeriod rangeFramePeriod))
					{
						if (!(chartFramePeriod is RenkoFramePeriod renkoFramePeriod))
						{
							num6 = 0;
						}
						else
						{
							num6 = renkoFramePeriod.Value.CompareTo((chartFramePeriod2 as RenkoFramePeriod).Value);
						}
					}
					else
					{
						num6 = rangeFramePeriod.Value.CompareTo((chartFramePeriod2 as RangeFramePeriod).Value);
					}
				}
				else
				{
					num6 = tickFramePeriod.Value.CompareTo((chartFramePeriod2 as TickFramePeriod).Value);
				}
			}
			else
			{
				// Heikin-Ashi and standard frames compare their time frames by minutes, so a
				// 1-hour frame sorts after a 30-minute one.
				num6 = heikinAshiTimeFramePeriod.Value.CompareByMinutesTo((chartFramePeriod2 as HeikinAshiTimeFramePeriod).Value);
			}
		}
		else
		{
			num6 = standardTimeFramePeriod.Value.CompareByMinutesTo((chartFramePeriod2 as StandardTimeFramePeriod).Value);
		}
		return num6;
	}

	/// <summary>
	/// Heikin-Ashi is tested second but gets rank 4, which places it after renko and range.
	/// </summary>
	private static int ToOrder(ChartFramePeriod chartFramePeriod)
	{
		int returning;
		if (!(chartFramePeriod is StandardTimeFramePeriod))
		{
			if (!(chartFramePeriod is HeikinAshiTimeFramePeriod))
			{
				if (!(chartFramePeriod is TickFramePeriod))
				{
					if (!(chartFramePeriod is RenkoFramePeriod))
					{
						if (!(chartFramePeriod is RangeFramePeriod))
						{
							// A period kind with no rank throws here and aborts the whole sort.
							throw new InvalidOperationException("Error while sorting chart frames " + chartFramePeriod.ToNameForLogs() + " ");
						}
						returning = 3;
					}
					else
					{
						returning = 2;
					}
				}
				else
				{
					returning = 1;
				}
			}
			else
			{
				returning = 4;
			}
		}
		else
		{
			returning = 0;
		}
		return returning;
	}
}
