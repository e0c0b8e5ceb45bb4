/*
 * Maps each concrete chart frame period type to the period selector tab that presents it.
 */
using System;
using Mobile.Domain.ChartFrames;
using Mobile.ViewModels.Chart.Settings.Period;

namespace Mobile.ViewModels.Chart.Commands
{
	public static class ChartFramePeriodExtensions
	{
		public static PeriodSelectorTabKind ToTabKind(this ChartFramePeriod chartFramePeriod)
		{
			// Matches on runtime type. Any other ChartFramePeriod subtype, and null, falls through
			// to the discard arm and throws ArgumentOutOfRangeException.
			return chartFramePeriod switch
			{
				StandardTimeFramePeriod => PeriodSelectorTabKind.Standard,
				HeikinAshiTimeFramePeriod => PeriodSelectorTabKind.HeikinAshi,
				TickFramePeriod => PeriodSelectorTabKind.Tick,
				RenkoFramePeriod => PeriodSelectorTabKind.Renko,
				RangeFramePeriod => PeriodSelectorTabKind.Range,
				_ => throw new ArgumentOutOfRangeException(nameof(chartFramePeriod), chartFramePeriod, null)
			};
		}
	}
}
