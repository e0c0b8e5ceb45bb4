/*
 * Holds the current chart color scheme and the list of choices, and raises ColorSchemeChanged when
 * the scheme changes.
 */
using Core.Container;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Chart.Colors
{
	public interface IChartColorSchemeManager
	{
		ChartColorScheme CurrentScheme { get; }
		IReadOnlyList<ChartColorScheme> AvailableSchemes { get; }
		void SetColorScheme(ChartColorScheme scheme);
		event Action? ColorSchemeChanged;
	}
}
