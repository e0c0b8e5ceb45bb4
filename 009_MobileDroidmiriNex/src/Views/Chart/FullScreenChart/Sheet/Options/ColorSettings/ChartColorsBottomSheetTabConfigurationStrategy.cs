/*
 * Gives TabLayoutMediator the text for each tab, taken from the view model's GetTabTitle for the
 * tab's position.
 */
using Google.Android.Material.Tabs;
using ILogger = Core.Tools.Application.Instrumentation.Log.ILogger;
using LoggerFactory = Core.Tools.Application.Instrumentation.Log.LoggerFactory;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Options.ColorSettings;

internal sealed class ChartColorsBottomSheetTabConfigurationStrategy : Java.Lang.Object, TabLayoutMediator.ITabConfigurationStrategy
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ChartColorsBottomSheetTabConfigurationStrategy));

    private readonly IChartColorsBottomSheetViewModel _chartColorsBottomSheetViewModel;

    public ChartColorsBottomSheetTabConfigurationStrategy(IChartColorsBottomSheetViewModel chartColorsBottomSheetViewModel)
    {
        _chartColorsBottomSheetViewModel = chartColorsBottomSheetViewModel;
    }

    public void OnConfigureTab(TabLayout.Tab tab, int position)
    {
        // A null title is logged as a developer error but is still set on the tab, which leaves
        // that tab without text.
        string? tabTitle = _chartColorsBottomSheetViewModel?.GetTabTitle(position);
        if (tabTitle is null)
            _logger.DevError("tab title was null. VM couldn't bind on time.");
        
        tab.SetText(tabTitle);
    }
}
