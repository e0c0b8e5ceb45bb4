/*
 * Assembles the second options page from eight child view models made by injected factories. Two
 * toggles work over the chart JSON context, and one factory builds two local boolean options for
 * different ChartOption values. A magnet item takes no context, and three entries are bound to the
 * thread-safe chart context. The page owns every child and disposes each before the base tab.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartSettings;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.Magnet;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.Tutorial;
using Mobile.ViewModels.Chart.Options;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

/// <summary>
/// Second page of the options sheet: grid and indicator titles (chart JSON context), vibration and manual drawing
/// (local chart settings), the magnet switch and the entries that open colours, settings and the tutorial.
/// </summary>
[Export(InstanceKind.NewInstance, typeof(IChartOptionsSheetPage2ViewModel))]
public sealed class ChartOptionsSheetPage2ViewModel : TabViewModel, IChartOptionsSheetPage2ViewModel
{
    public ChartOptionsSheetPage2ViewModel(IThreadSafeChartContext threadSafeChartContext, IChartJsonContext chartJsonContext,
        Func<IChartJsonContext, IChartGridOptionViewModel> gridFactory,
        Func<IChartJsonContext, IChartIndicatorTitlesOptionViewModel> indicatorTitlesFactory,
        Func<ChartOption, IChartLocalBooleanOptionViewModel> localOptionFactory,
        Func<IChartMagnetOptionSheetItemViewModel> magnetFactory,
        Func<IThreadSafeChartContext, IChartOptionsSheetColorsViewModel> chartColorsFactory,
        Func<IThreadSafeChartContext, IChartOptionsSheetSettingsViewModel> chartSettingsFactory,
        Func<IThreadSafeChartContext, IChartOptionsSheetTutorialViewModel> tutorialFactory)
    {
        Grid = gridFactory(chartJsonContext);
        IndicatorTitles = indicatorTitlesFactory(chartJsonContext);
        // The same factory yields both local toggles; only the ChartOption argument decides which
        // setting each one stores, so Vibration and ManualDrawingPlacement must stay paired with
        // the right properties.
        Vibration = localOptionFactory(ChartOption.Vibration);
        ManualDrawing = localOptionFactory(ChartOption.ManualDrawingPlacement);
        // The magnet factory takes no argument, so this item does not depend on either context
        // passed to this page.
        Magnet = magnetFactory();
        // These three entries share the thread-safe context given to the page, so the sheets they
        // open act on the same chart.
        ChartColors = chartColorsFactory(threadSafeChartContext);
        ChartSettings = chartSettingsFactory(threadSafeChartContext);
        Tutorial = tutorialFactory(threadSafeChartContext);
    }

    public IChartBooleanOptionViewModel Grid { get; }
    public IChartMagnetOptionSheetItemViewModel Magnet { get; }
    public IChartBooleanOptionViewModel Vibration { get; }
    public IChartBooleanOptionViewModel IndicatorTitles { get; }
    public IChartOptionsSheetColorsViewModel ChartColors { get; }
    public IChartOptionsSheetSettingsViewModel ChartSettings { get; }
    public IChartBooleanOptionViewModel ManualDrawing { get; }
    public IChartOptionsSheetTutorialViewModel Tutorial { get; }

    public override string Title => null;

    public override string AnalyticScreenId => "ChartOptionsSheetPage2";

    /// <summary>
    /// Disposes exactly the eight children created in the constructor; any child added there needs
    /// a matching call here.
    /// </summary>
    public override void Dispose()
    {
        Grid.Dispose();
        Magnet.Dispose();
        Vibration.Dispose();
        IndicatorTitles.Dispose();
        ChartColors.Dispose();
        ChartSettings.Dispose();
        ManualDrawing.Dispose();
        Tutorial.Dispose();
        base.Dispose();
    }
}
