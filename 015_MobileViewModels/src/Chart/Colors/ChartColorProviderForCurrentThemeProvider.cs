/*
 * Holds the chart color provider for the current main-thread theme and raises ColorProviderChanged
 * when a theme change swaps it. The constructor resolves the first provider through
 * IChartColorProviderByThemeProvider, then subscribes to MainThreadThemeChanged. OnThemeChanged
 * resolves the provider again and assigns it through the property. Dispose removes the
 * subscription.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Themes;

namespace Mobile.ViewModels.Chart.Colors
{
	[Export(typeof(IChartColorProviderForCurrentThemeProvider))]
	public class ChartColorProviderForCurrentThemeProvider : IChartColorProviderForCurrentThemeProvider
	{
		private readonly IChartColorProviderByThemeProvider _chartColorProviderByThemeProvider;
		private readonly IThemeProvider _themeProvider;
		private IConfigurableChartColorProvider _currentThemeColorProvider;

		public ChartColorProviderForCurrentThemeProvider(
			IChartColorProviderByThemeProvider chartColorProviderByThemeProvider,
			IThemeProvider themeProvider)
		{
			_chartColorProviderByThemeProvider = chartColorProviderByThemeProvider;
			_themeProvider = themeProvider;
			// Resolved before subscribing and written to the field directly, so the property is
			// valid from construction and no change event fires for the initial value.
			_currentThemeColorProvider = GetCurrentThemeColorProvider();
			_themeProvider.MainThreadThemeChanged += OnThemeChanged;
		}

		public IConfigurableChartColorProvider CurrentThemeColorProvider
		{
			get => _currentThemeColorProvider;
			private set
			{
				// Reference check: a theme change that maps to the same provider raises no event.
				// For example, two non-light themes both resolve to the dark provider.
				if (_currentThemeColorProvider == value)
				{
					return;
				}

				_currentThemeColorProvider = value;
				ColorProviderChanged.Raise();
			}
		}

		public event Action? ColorProviderChanged;

		private IConfigurableChartColorProvider GetCurrentThemeColorProvider()
		{
			return _chartColorProviderByThemeProvider.GetChartColorProvider(_themeProvider.MainThreadTheme);
		}

		private void OnThemeChanged()
		{
			CurrentThemeColorProvider = GetCurrentThemeColorProvider();
		}

		public void Dispose()
		{
			_themeProvider.MainThreadThemeChanged -= OnThemeChanged;
		}
	}
}
