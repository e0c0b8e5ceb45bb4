/*
 * Creates the view model for one colour settings tab value.
 */
using Core.Container;
namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

public interface IChartColorsTabViewModelFactory
{
    IChartColorSettingsTabViewModel Create(ChartColorsTabs tab);
}
