/*
 * Registered as a singleton, this factory holds the main-thread and UI-thread dispatchers and
 * hands both to every ThreadSafeChartContext it creates, so callers supply only the chart state.
 */
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Instrumentation;

namespace Mobile.ViewModels.Chart.FullScreenChart;

[Export(InstanceKind.Singleton, typeof(IThreadSafeChartContextFactory))]
public sealed class ThreadSafeChartContextFactory : IThreadSafeChartContextFactory
{
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;

    public ThreadSafeChartContextFactory(IMainThreadDispatcher mainThreadDispatcher, IUIThreadDispatcher uiThreadDispatcher)
    {
        _mainThreadDispatcher = mainThreadDispatcher;
        _uiThreadDispatcher = uiThreadDispatcher;
    }

    /// <summary>
    /// Each call returns a new context with its own value holders; only the dispatchers are shared.
    /// </summary>
    public IThreadSafeChartContext Create(ChartSheetKind? chartSheetKind, SelectedToolsPanel selectedToolsPanel, IDomainObjectWithId positionOrOrder,
        ChartPlotType chartPlotType, ChartOption chartOption, ChartOptionsJson chartOptionsJson, ChartPanelJson mainPanelJson)
    {
        return new ThreadSafeChartContext(chartSheetKind, selectedToolsPanel, positionOrOrder, chartPlotType, chartOption, chartOptionsJson,
            mainPanelJson, _mainThreadDispatcher, _uiThreadDispatcher);
    }
}
