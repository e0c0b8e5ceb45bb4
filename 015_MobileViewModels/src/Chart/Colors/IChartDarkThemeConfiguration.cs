/*
 * A marker that lets the dark theme configuration be resolved on its own.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Settings.Theme;
using Core.Tools.System;

namespace Mobile.ViewModels.Chart.Colors
{
	public interface IChartDarkThemeConfiguration : IChartColorConfiguration
	{
	}
}
