using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

public interface IColorAndOpacityRowParameterViewModelFactory
{
    IColorAndOpacityRowParameterViewModel Create(ChartColorParameter colorParameter);
}
