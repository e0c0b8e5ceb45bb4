/*
 * A color-settings tab that lists color parameters in a UI-thread collection. It exposes the
 * parameter that is currently selected, which is read-only here.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

public interface IChartColorSettingsTabViewModel : ITabViewModel
{
    UIThreadCollection<IChartColorsParameterViewModel> Parameters { get; }
    IChartColorsParameterViewModel SelectedParameter { get; }
}
