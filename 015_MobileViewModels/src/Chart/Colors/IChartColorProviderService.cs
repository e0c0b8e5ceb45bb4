/*
 * Looks up a chart color provider for a given pair of color scheme and theme.
 */
using Core.Container;
using Mobile.Domain.Application.Themes;
using Mobile.ViewModels.Chart.Colors.Schemes;
using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.Chart.Colors
{
	public interface IChartColorProviderService
	{
		IChartColorProvider GetColorProvider(ChartColorScheme scheme, Theme theme);
	}
}
