using System;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;

namespace Mobile.AlgoModel.DataManager;

/// <summary>
/// Pairs a UI-thread data manager with a main-thread one: CreateMainThreadValue makes the
/// main-thread manager on the main thread, starts copying its changes to the UI-thread manager and
/// then hands it out through MainThreadValueCreated (raised on the main thread). Dispose stops the
/// copying.
/// </summary>
[Export(InstanceKind.Transient, typeof(IUIThreadDataManagerSynchronizationContainer))]
public sealed class UIThreadDataManagerSynchronizationContainer : IUIThreadDataManagerSynchronizationContainer
{
    private readonly IPrivateCancellationToken _cancellationToken;
    private readonly IMainThreadDataManagerFactory _mainThreadDataManagerFactory;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly Func<IMainThreadDataManager, IUIThreadDataManager, IMainThreadDataManagerSynchronizationService> _synchronizationServiceFactory;
    private readonly IUIThreadDataManager _uiThreadDataManager;
    private IMainThreadDataManagerSynchronizationService _synchronizationService;

    public UIThreadDataManagerSynchronizationContainer(IUIThreadDataManager uiThreadDataManager,
        IMainThreadDataManagerFactory mainThreadDataManagerFactory,
        Func<IMainThreadDataManager, IUIThreadDataManager, IMainThreadDataManagerSynchronizationService> synchronizationServiceFactory,
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory cancellationTokenFactory)
    {
        _uiThreadDataManager = uiThreadDataManager;
        _mainThreadDataManagerFactory = mainThreadDataManagerFactory;
        _synchronizationServiceFactory = synchronizationServiceFactory;
        _mainThreadDispatcher = mainThreadDispatcher;
        _cancellationToken = cancellationTokenFactory.Create();
    }

    public event Action<IMainThreadDataManager> MainThreadValueCreated;

    public void CreateMainThreadValue()
    {
        // The period is read where the UI-thread manager lives, before moving to the main thread.
        var chartFramePeriod = _uiThreadDataManager.ChartFramePeriod;

        _mainThreadDispatcher.ExecuteAsync(() =>
            {
                var mainThreadDataManager = _mainThreadDataManagerFactory.Create();
                mainThreadDataManager.ChartFramePeriod = chartFramePeriod;

                _synchronizationService?.Dispose();
                _synchronizationService = _synchronizationServiceFactory(mainThreadDataManager, _uiThreadDataManager);

                MainThreadValueCreated.Raise(mainThreadDataManager);
            },
            "UIThreadDataManagerSynchronizationContainer.CreateMainThreadValue",
            DispatcherPriority.Normal,
            _cancellationToken.PublicToken);
    }

    public void Dispose()
    {
        _cancellationToken.Cancel();

        _mainThreadDispatcher.ExecuteAsync(() =>
            {
                _synchronizationService?.Dispose();
                _synchronizationService = null;
            },
            "UIThreadDataManagerSynchronizationContainer.Dispose");
    }
}
