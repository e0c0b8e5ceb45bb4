/*
 * Holds one thread-safe context for each piece of chart state, each built with the same
 * main-thread and UI-thread dispatchers it is given. The drawing sheets read these contexts
 * through MainThreadValue and ChangedInMainThread. Starting values come from the constructor's
 * arguments, the saved chart options and main panel, or fixed defaults.
 */
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Context;
using Mobile.Domain.Instrumentation;

namespace Mobile.ViewModels.Chart.FullScreenChart;

/// <summary>
/// The chart state shared by the UI and main threads, each value seeded from the chart's saved options.
/// </summary>
public sealed class ThreadSafeChartContext : IThreadSafeChartContext
{
    public ThreadSafeChartContext(ChartSheetKind? chartSheetKind, SelectedToolsPanel selectedToolsPanel, IDomainObjectWithId positionOrOrder,
        ChartPlotType chartPlotType, ChartOption chartOption, ChartOptionsJson chartOptionsJson, ChartPanelJson mainPanelJson,
        IMainThreadDispatcher mainThreadDispatcher, IUIThreadDispatcher uiThreadDispatcher)
    {
        // Gives every context the same two dispatchers. T is inferred from the argument, so a null
        // start value needs the explicit type argument, as for the drawing id.
        IThreadSafeContext<T> Context<T>(T value) => new ThreadSafeContext<T>(value, mainThreadDispatcher, uiThreadDispatcher);

        SelectedSheetContext = Context(chartSheetKind);
        SelectedToolsPanelContext = Context(selectedToolsPanel);
        // Starts with no drawing selected, so a drawing parameter sheet initialized before any
        // selection lists nothing.
        SelectedDrawingIdContext = Context<string>(null);
        ChartPlotTypeContext = Context(chartPlotType);
        // Deselection starts allowed.
        AllowDeselectionContext = Context(true);
        // The only context built as the nullable variant, seeded with the position or order passed
        // in.
        SelectedPriceScrollableItemContext = new ThreadSafeNullableContext<IDomainObjectWithId>(positionOrOrder, mainThreadDispatcher, uiThreadDispatcher);
        // The crosshair starts inactive.
        CrosshairContext = Context(CrosshairState.Inactive);
        ChartOptionContext = Context(chartOption);
        ChartAskOptionContext = Context(chartOptionsJson.ShowAsk);
        ChartBidOptionContext = Context(chartOptionsJson.ShowBid);
        ChartOrdersOptionContext = Context(chartOptionsJson.ShowOrders);
        ChartPositionsOptionContext = Context(chartOptionsJson.ShowPositions);
        ChartPriceAlertsOptionContext = Context(chartOptionsJson.ShowPriceAlerts);
        ChartTargetsOptionContext = Context(chartOptionsJson.ShowTargets);
        ChartTickVolumeOptionContext = Context(chartOptionsJson.ShowVolume);
        ChartPeriodSeparatorsOptionContext = Context(chartOptionsJson.ShowPeriodSeparators);
        ChartGridOptionContext = Context(chartOptionsJson.ShowGrid);
        ChartIndicatorTitlesOptionContext = Context(chartOptionsJson.ShowIndicatorTitles);
        // Pinned is false when the saved main panel has no Mobile section.
        ChartPinMainChartOptionContext = Context(mainPanelJson.Mobile?.IsPinned ?? false);
        // Starts at 0 rather than at a saved value.
        MainPanelPixelPriceContext = Context(0d);
    }

    public IThreadSafeContext<ChartSheetKind?> SelectedSheetContext { get; }
    public IThreadSafeContext<SelectedToolsPanel> SelectedToolsPanelContext { get; }
    public IThreadSafeContext<string> SelectedDrawingIdContext { get; }
    public IThreadSafeContext<ChartPlotType> ChartPlotTypeContext { get; }
    public IThreadSafeContext<bool> AllowDeselectionContext { get; }
    public IThreadSafeNullableContext<IDomainObjectWithId> SelectedPriceScrollableItemContext { get; }
    public IThreadSafeContext<CrosshairState> CrosshairContext { get; }
    public IThreadSafeContext<ChartOption> ChartOptionContext { get; }
    public IThreadSafeContext<bool> ChartAskOptionContext { get; }
    public IThreadSafeContext<bool> ChartBidOptionContext { get; }
    public IThreadSafeContext<bool> ChartOrdersOptionContext { get; }
    public IThreadSafeContext<bool> ChartPositionsOptionContext { get; }
    public IThreadSafeContext<bool> ChartPriceAlertsOptionContext { get; }
    public IThreadSafeContext<bool> ChartTargetsOptionContext { get; }
    public IThreadSafeContext<bool> ChartTickVolumeOptionContext { get; }
    public IThreadSafeContext<bool> ChartPeriodSeparatorsOptionContext { get; }
    public IThreadSafeContext<bool> ChartGridOptionContext { get; }
    public IThreadSafeContext<bool> ChartIndicatorTitlesOptionContext { get; }
    public IThreadSafeContext<bool> ChartPinMainChartOptionContext { get; }
    public IThreadSafeContext<double> MainPanelPixelPriceContext { get; }
}
