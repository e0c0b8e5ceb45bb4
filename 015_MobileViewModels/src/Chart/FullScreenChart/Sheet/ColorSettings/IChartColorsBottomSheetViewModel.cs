using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

/// <summary>
/// The chart colours bottom sheet: one tab per group of colour parameters; the selected tab's
/// selected parameter is edited in the colour and opacity control, and ResetColorsCommand returns
/// every colour to the theme default.
/// </summary>
public interface IChartColorsBottomSheetViewModel : IBottomSheetViewModel
{
    IUIThreadCollection<ITabViewModel> Tabs { get; }

    IChartColorSettingsTabViewModel SelectedTab { get; set; }

    IMobileCommand ResetColorsCommand { get; }

    string GetTabTitle(int position);

    /// <summary>
    /// How many of the ChartColorsTabs pages this sheet leaves out.
    /// </summary>
    int ExcludedTabsCount { get; }
}
