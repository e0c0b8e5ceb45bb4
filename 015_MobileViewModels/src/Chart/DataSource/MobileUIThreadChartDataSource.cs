/*
 * Bridges the main thread and the UI thread for one chart's data. On construction, a
 * synchronization container is asked for a main-thread data manager. When it arrives, the
 * main-thread chart data source is built from it, and readiness is then published on the UI
 * thread. Loads run as main-thread dispatcher work against that source. Its loading and error
 * changes are marshalled back so that Error and ErrorUpdated are only changed on the UI thread.
 * Dispose cancels pending work and tears down the main-thread source on the main thread.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;

namespace Mobile.ViewModels.Chart.DataSource;

/// <summary>
/// A chart's data source on the UI thread: a main-thread chart data source fills a main-thread data manager, whose
/// changes are copied into the chart's UI-thread data manager. Ready once the main-thread side exists.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IMobileUIThreadChartDataSource))]
public sealed class MobileUIThreadChartDataSource : IMobileUIThreadChartDataSource
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MobileUIThreadChartDataSource));

    /// <summary>
    /// Cancelled first in Dispose. Its public token goes to every queued call except the disposal
    /// one, which must still run after the cancellation.
    /// </summary>
    private readonly IPrivateCancellationToken _cancellationToken;
    /// <summary>
    /// Lazy, so the factory is resolved only once the main-thread data manager exists.
    /// </summary>
    private readonly Lazy<IMainThreadChartDataSourceFactory> _mainThreadChartDataSourceFactory;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IUIThreadDataManagerSynchronizationContainer _synchronizationContainer;
    private readonly IUIThreadDataManager _uiThreadDataManager;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;
    /// <summary>
    /// Null until the main-thread data manager is created. It is used and cleared inside
    /// main-thread dispatcher work.
    /// </summary>
    private IMainThreadChartDataSource? _mainThreadChartDataSource;
    /// <summary>
    /// Set only inside UI-thread dispatcher work.
    /// </summary>
    private bool _isReady;
    /// <summary>
    /// Last error published to the UI; ErrorUpdated fires only when it changes.
    /// </summary>
    private ChartSourceErrorType? _error;

    public MobileUIThreadChartDataSource(IUIThreadDataManager uiThreadDataManager,
        Func<IUIThreadDataManager, IUIThreadDataManagerSynchronizationContainer> synchronizationContainerFactory,
        Lazy<IMainThreadChartDataSourceFactory> mainThreadChartDataSourceFactory, IMainThreadDispatcher mainThreadDispatcher,
        IUIThreadDispatcher uiThreadDispatcher, IPrivateCancellationTokenFactory cancellationTokenFactory)
    {
        _uiThreadDataManager = uiThreadDataManager;
        _mainThreadChartDataSourceFactory = mainThreadChartDataSourceFactory;
        _mainThreadDispatcher = mainThreadDispatcher;
        _uiThreadDispatcher = uiThreadDispatcher;
        _cancellationToken = cancellationTokenFactory.Create();

        _uiThreadDataManager.IsHistoryLoadedChanged += OnIsHistoryLoadedChanged;
        _synchronizationContainer = synchronizationContainerFactory(uiThreadDataManager);
        // Subscribed before CreateMainThreadValue, so a creation event raised during that call is
        // not missed.
        _synchronizationContainer.MainThreadValueCreated += OnMainThreadDataManagerCreated;
        _synchronizationContainer.CreateMainThreadValue();
    }

    public bool IsReady => _isReady;

    public bool IsHistoryLoaded => ((IUIThreadReadOnlyDataManager)_uiThreadDataManager).IsHistoryLoaded;

    public ChartSourceErrorType? Error => _error;

    public IMainThreadDataManager? MainThreadDataManager { get; private set; }

    public event Action? IsReadyChanged;
    public event Action? IsHistoryLoadedChanged;
    public event Action? ErrorUpdated;
    public event Action<IMainThreadDataManager>? MainThreadDataManagerCreated;

    public void Load(string symbolName, ChartFramePeriod chartFramePeriod)
    {
        _mainThreadDispatcher.ExecuteAsync(async () =>
            {
                // A load requested before the main-thread source exists is dropped, not retried.
                if (_mainThreadChartDataSource == null)
                {
                    return;
                }

                try
                {
                    await _mainThreadChartDataSource.Load(symbolName, chartFramePeriod);
                }
                catch (Exception e)
                {
                    // A failed load is only logged here; the exception does not reach the UI
                    // thread.
                    _logger.Error(e, $"Failed to load the chart of {symbolName} {chartFramePeriod}");
                }
            },
            nameof(MobileUIThreadChartDataSource) + ".Load", DispatcherPriority.Normal, _cancellationToken.PublicToken);
    }

    public void LoadMoreHistory()
    {
        _mainThreadDispatcher.ExecuteAsync(() =>
            {
                // Starts a history load only when more history exists and none is running, so
                // repeated calls do not overlap loads.
                if (_mainThreadChartDataSource is { HasMoreHistory: true, IsLoading: false })
                {
                    _mainThreadChartDataSource.LoadHistoryAsync();
                }
            },
            nameof(MobileUIThreadChartDataSource) + ".LoadMoreHistory", DispatcherPriority.Normal, _cancellationToken.PublicToken);
    }

    private void OnMainThreadDataManagerCreated(IMainThreadDataManager mainThreadDataManager)
    {
        MainThreadDataManager = mainThreadDataManager;
        _mainThreadChartDataSource = _mainThreadChartDataSourceFactory.Value.Create(mainThreadDataManager);
        // Both loading and handled-error changes lead to a re-read of Error, so an error cleared
        // by a new load also reaches the UI.
        _mainThreadChartDataSource.IsLoadingChanged += OnMainThreadErrorChanged;
        _mainThreadChartDataSource.ErrorHandled += OnMainThreadErrorChanged;
        // Raised on the thread that raised the container's event, before readiness is published.
        MainThreadDataManagerCreated.Raise(mainThreadDataManager);

        _uiThreadDispatcher.ExecuteAsync(() =>
            {
                _isReady = true;
                IsReadyChanged.Raise();
            },
            nameof(MobileUIThreadChartDataSource) + ".IsReady", DispatcherPriority.Normal, _cancellationToken.PublicToken);
    }

    private void OnMainThreadErrorChanged()
    {
        // The error is read when the event fires. The UI-side comparison drops repeats, so the
        // same error raises ErrorUpdated once.
        var error = _mainThreadChartDataSource?.Error;
        _uiThreadDispatcher.ExecuteAsync(() =>
            {
                if (_error == error)
                {
                    return;
                }

                _error = error;
                ErrorUpdated.Raise();
            },
            nameof(MobileUIThreadChartDataSource) + ".Error", DispatcherPriority.Normal, _cancellationToken.PublicToken);
    }

    /// <summary>
    /// Forwarded on whatever thread the UI-thread data manager raised it.
    /// </summary>
    private void OnIsHistoryLoadedChanged() => IsHistoryLoadedChanged.Raise();

    public void Dispose()
    {
        // Cancelling first stops pending ready, error and load work from acting on a disposed
        // object.
        _cancellationToken.Cancel();
        _uiThreadDataManager.IsHistoryLoadedChanged -= OnIsHistoryLoadedChanged;
        _synchronizationContainer.MainThreadValueCreated -= OnMainThreadDataManagerCreated;
        _synchronizationContainer.Dispose();
        // The main-thread source is unsubscribed and disposed on the main thread, where it is
        // otherwise used. This call passes no token, so the cancellation above does not skip it.
        _mainThreadDispatcher.ExecuteAsync(() =>
            {
                if (_mainThreadChartDataSource != null)
                {
                    _mainThreadChartDataSource.IsLoadingChanged -= OnMainThreadErrorChanged;
                    _mainThreadChartDataSource.ErrorHandled -= OnMainThreadErrorChanged;
                    _mainThreadChartDataSource.Dispose();
                    _mainThreadChartDataSource = null;
                }
            },
            nameof(MobileUIThreadChartDataSource) + ".Dispose");
    }
}
