/*
 * Exposes the configurable color provider for the current theme, and is disposable.
 */
using Core.Tools.Extensions;
using System;
using Core.Container;
using Mobile.Domain.Application.Themes;

namespace Mobile.ViewModels.Chart.Colors
{
	public interface IChartColorProviderForCurrentThemeProvider : IDisposable
	{
		IConfigurableChartColorProvider CurrentThemeColorProvider { get; }
	}
}
