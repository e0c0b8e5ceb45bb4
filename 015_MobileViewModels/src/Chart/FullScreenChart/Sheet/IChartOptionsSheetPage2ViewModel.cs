/*
 * The second options tab. It mixes plain boolean rows (grid, vibration, indicator titles, manual
 * drawing) with richer items: a magnet option, a colors entry, a chart-settings entry and a
 * tutorial entry. Grid and IndicatorTitles share their names with boolean contexts in
 * IThreadSafeChartContext.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartSettings;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.Magnet;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.Tutorial;
using Mobile.ViewModels.Chart.Options;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

public interface IChartOptionsSheetPage2ViewModel : ITabViewModel
{
    IChartBooleanOptionViewModel Grid { get; }
    IChartMagnetOptionSheetItemViewModel Magnet { get; }
    IChartBooleanOptionViewModel Vibration { get; }
    IChartBooleanOptionViewModel IndicatorTitles { get; }
    IChartOptionsSheetColorsViewModel ChartColors { get; }
    IChartOptionsSheetSettingsViewModel ChartSettings { get; }
    IChartBooleanOptionViewModel ManualDrawing { get; }
    IChartOptionsSheetTutorialViewModel Tutorial { get; }
}
