/*
 * A marker for the light theme default palette, which redeclares GetColor from
 * IChartColorProvider.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.Domain.Chart;

namespace Mobile.ViewModels.Chart.Colors.Schemes;

public interface ILightThemeDefaultChartColorProvider : IChartColorProvider
{
    Argb GetColor(ChartColorParameter parameter);
}
