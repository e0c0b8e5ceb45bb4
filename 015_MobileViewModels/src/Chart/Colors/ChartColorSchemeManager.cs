/*
 * Tracks the selected chart color scheme, starting at the enum's default value. It raises
 * ColorSchemeChanged only when SetColorScheme actually changes the scheme.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;

namespace Mobile.ViewModels.Chart.Colors
{
	[Export(typeof(IChartColorSchemeManager))]
	public class ChartColorSchemeManager : IChartColorSchemeManager
	{
		public ChartColorScheme CurrentScheme { get; private set; }
		
		/// <summary>
		/// Builds a new list on every read, holding every declared enum value.
		/// </summary>
		public IReadOnlyList<ChartColorScheme> AvailableSchemes => 
			Enum.GetValues(typeof(ChartColorScheme)).Cast<ChartColorScheme>().ToList();
		
		public void SetColorScheme(ChartColorScheme scheme)
		{
			if (CurrentScheme == scheme)
				return;
			
			CurrentScheme = scheme;

			ColorSchemeChanged?.Invoke();
		}

		public event Action? ColorSchemeChanged;
	}
}
