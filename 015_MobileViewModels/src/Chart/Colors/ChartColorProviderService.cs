/*
 * Maps a (color scheme, theme) pair to a chart color provider. The constructor registers the
 * Default scheme for Light and Dark. GetColorProvider tries the exact pair first, then the Default
 * scheme for the same theme, and throws ArgumentException when neither is registered.
 */
using Core.Container;
using Mobile.Domain.Application.Themes;
using Mobile.ViewModels.Chart.Colors.Schemes;
using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.Chart.Colors
{
	[Export(typeof(IChartColorProviderService))]
	public class ChartColorProviderService : IChartColorProviderService
	{
		private readonly Dictionary<(ChartColorScheme Scheme, Theme Theme), IChartColorProvider> _providers = new();
		
		public ChartColorProviderService(
			ILightThemeDefaultChartColorProvider lightThemeDefaultProvider,
			IDarkThemeDefaultChartColorProvider darkThemeDefaultProvider)
		{
			// init default schema
			RegisterProvider(ChartColorScheme.Default, Theme.Light, lightThemeDefaultProvider);
			RegisterProvider(ChartColorScheme.Default, Theme.Dark, darkThemeDefaultProvider);
		}

		public IChartColorProvider GetColorProvider(ChartColorScheme scheme, Theme theme)
		{
			if (_providers.TryGetValue((scheme, theme), out var provider))
				return provider;
			
			// Example: a non-default scheme with Dark and no entry of its own falls back to
			// (Default, Dark). A theme with no Default entry throws.
			if (scheme != ChartColorScheme.Default && _providers.TryGetValue((ChartColorScheme.Default, theme), out var defaultProvider))
				return defaultProvider;
			
			throw new ArgumentException($"No color provider registered for scheme {scheme} and theme {theme}");
		}

		private void RegisterProvider(ChartColorScheme scheme, Theme theme, IChartColorProvider provider)
		{
			// Indexer assignment, so registering the same pair again replaces the earlier provider
			// instead of throwing.
			_providers[(scheme, theme)] = provider;
		}
	}
}
