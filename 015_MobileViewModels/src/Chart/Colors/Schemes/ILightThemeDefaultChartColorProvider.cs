using Core.Tools.System;
using Mobile.Domain.Chart;

namespace Mobile.ViewModels.Chart.Colors.Schemes;

public interface ILightThemeDefaultChartColorProvider
{
    Argb GetColor(ChartColorParameter parameter);
}
