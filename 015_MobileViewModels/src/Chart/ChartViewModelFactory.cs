/*
 * Singleton factory that holds the services shared by all charts and creates ChartViewModel
 * instances on the UI thread. CreateAsyncInUiThread queues construction on the UI dispatcher and
 * returns a task that completes with the new view model, or faults with the exception construction
 * threw. CreateForUiThread combines per-chart values from the parameters object with the factory's
 * shared services and adds a new drawing filter for each chart.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Performance;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Axes;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.DataSource;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart;

/// <summary>
/// As a singleton, its fields are shared by every chart it creates; per-chart state comes only from
/// the parameters passed in.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IChartViewModelFactory))]
public class ChartViewModelFactory : IChartViewModelFactory
{
    private readonly Func<IChartColorsForUIThreadViewModelDisposable> _chartColorsForUIThreadViewModelFactory;
    private readonly IChartContextFactory _chartContextFactory;
    private readonly IChartModeVariableValueSourceFactory _chartModeVariableValueSourceFactory;
    private readonly Func<string, IChartSymbolProvider> _chartSymbolProviderFactory;
    private readonly ICurrentBarUIThreadServiceFactory _currentBarUIThreadServiceFactory;
    private readonly Func<IViewPort, IUIThreadChartDataSource, IMobileExtraDataDownloader> _extraDataDownloaderFactory;
    private readonly IPanelsCollectionViewModelFactory _panelsCollectionViewModelFactory;
    private readonly Func<IUIThreadDataManager, IMobileUIThreadChartDataSource> _uiChartDataSourceFactory;
    private readonly IUIThreadDataManagerFactory _uiThreadDataManagerFactory;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;
    private readonly Func<IDrawingForUIThreadFilter, IMainThreadDrawingRepository, IUIThreadDrawingRepository> _uiThreadDrawingRepositoryFactory;
    /// <summary>
    /// The Y-axis width source is passed unchanged to every chart, so all charts from this factory
    /// share one instance.
    /// </summary>
    private readonly IChartYAxisWidthValueSource _chartYAxisWidthValueSource;

    public ChartViewModelFactory(
        IUIThreadDispatcher uiThreadDispatcher,
        Func<string, IChartSymbolProvider> chartSymbolProviderFactory,
        IChartContextFactory chartContextFactory,
        IPanelsCollectionViewModelFactory panelsCollectionViewModelFactory,
        Func<IUIThreadDataManager, IMobileUIThreadChartDataSource> uiChartDataSourceFactory,
        Func<IViewPort, IUIThreadChartDataSource, IMobileExtraDataDownloader> extraDataDownloaderFactory,
        IUIThreadDataManagerFactory uiThreadDataManagerFactory,
        ICurrentBarUIThreadServiceFactory currentBarUIThreadServiceFactory,
        IChartModeVariableValueSourceFactory chartModeVariableValueSourceFactory,
        Func<IChartColorsForUIThreadViewModelDisposable> chartColorsForUIThreadViewModelFactory,
        Func<IDrawingForUIThreadFilter, IMainThreadDrawingRepository, IUIThreadDrawingRepository> uiThreadDrawingRepositoryFactory,
        IChartYAxisWidthValueSource yaxisWidthValueSource)
    {
        _uiThreadDispatcher = uiThreadDispatcher;
        _chartContextFactory = chartContextFactory;
        _panelsCollectionViewModelFactory = panelsCollectionViewModelFactory;
        _chartSymbolProviderFactory = chartSymbolProviderFactory;
        _uiChartDataSourceFactory = uiChartDataSourceFactory;
        _extraDataDownloaderFactory = extraDataDownloaderFactory;
        _uiThreadDataManagerFactory = uiThreadDataManagerFactory;
        _currentBarUIThreadServiceFactory = currentBarUIThreadServiceFactory;
        _chartModeVariableValueSourceFactory = chartModeVariableValueSourceFactory;
        _chartColorsForUIThreadViewModelFactory = chartColorsForUIThreadViewModelFactory;
        _uiThreadDrawingRepositoryFactory = uiThreadDrawingRepositoryFactory;
        _chartYAxisWidthValueSource = yaxisWidthValueSource;
    }

    /// <summary>
    /// Can be called from any thread; the returned task is the only way the caller receives the
    /// view model or the failure.
    /// </summary>
    public Task<IChartViewModel> CreateAsyncInUiThread(ChartViewModelFactoryParameters chartViewModelFactoryParameters)
    {
        // Links the dispatcher callback to the returned task, since the view model only exists
        // once the queued work runs.
        TaskCompletionSource<IChartViewModel> taskCompletionSource = new TaskCompletionSource<IChartViewModel>();

        // Queued with Normal priority and a token that never cancels, so construction is not
        // abandoned once scheduled.
        _uiThreadDispatcher.ExecuteAsync(
            () =>
            {
                // The measurement covers the whole construction, including the chart context and
                // panels.
                using (SystemTrace.Measure("Resolve ChartViewModel"))
                {
                    try
                    {
                        IChartViewModel chartViewModel = CreateForUiThread(chartViewModelFactoryParameters);

                        taskCompletionSource.SetResult(chartViewModel);
                    }
                    catch (Exception exception)
                    {
                        // The exception is stored in the task rather than thrown inside the
                        // dispatcher callback, so the awaiting caller sees it.
                        taskCompletionSource.SetException(exception);
                    }
                }
            },
            $"{nameof(ChartViewModelFactory)}.{nameof(CreateAsyncInUiThread)}",
            DispatcherPriority.Normal,
            PublicCancellationToken.None);

        return taskCompletionSource.Task;
    }

    /// <summary>
    /// Runs only inside the dispatched callback; the assert catches direct calls from another
    /// thread.
    /// </summary>
    private IChartViewModel CreateForUiThread(ChartViewModelFactoryParameters chartViewModelFactoryParameters)
    {
        ThreadAssert.IsUI();

        // The filter lambda captures the parameters object and reads SymbolName on each call
        // instead of copying it once.
        return new ChartViewModel(
            chartViewModelFactoryParameters.SymbolName,
            chartViewModelFactoryParameters.PositionId,
            chartViewModelFactoryParameters.ScaleToFitMode,
            chartViewModelFactoryParameters.PendingOrdersVisibilityMode,
            chartViewModelFactoryParameters.ChartSize,
            chartViewModelFactoryParameters.ThreadSafeChartContext,
            chartViewModelFactoryParameters.MainThreadIndicatorService,
            chartViewModelFactoryParameters.MainThreadDrawingRepository,
            chartViewModelFactoryParameters.ChartFramePeriodContext,
            chartViewModelFactoryParameters.ChartJsonContext,
            _chartContextFactory,
            _panelsCollectionViewModelFactory,
            _extraDataDownloaderFactory,
            _uiChartDataSourceFactory,
            _chartSymbolProviderFactory,
            _uiThreadDataManagerFactory,
            _currentBarUIThreadServiceFactory,
            _chartModeVariableValueSourceFactory,
            _chartYAxisWidthValueSource,
            new DrawingForUIThreadFilter(() => chartViewModelFactoryParameters.SymbolName),
            _uiThreadDrawingRepositoryFactory,
            _chartColorsForUIThreadViewModelFactory);
    }
}
