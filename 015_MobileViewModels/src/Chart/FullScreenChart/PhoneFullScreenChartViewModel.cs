/*
 * Builds the phone's full-screen chart page around one chart JSON context and one symbol context.
 * The constructor makes a new thread-safe chart context with the main tools panel selected, along
 * with its persistence behavior. It then builds the tools panel, sheets and alerts, and subscribes
 * to connection and symbol changes. InitializeAsync runs on the main thread. It initializes the
 * panel and sheets, stores the parameters and calls CreateChart, which every later symbol change
 * calls again. CreateChart runs the chart factory on the UI thread. It assigns the result only if
 * that build is still the latest and the page is not disposed. Each earlier build is disposed once
 * it completes.
 */
#nullable enable

using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Context;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ActionBar;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.FullScreenChart;

/// <summary>
/// The full-screen chart page on a phone, for one chart JSON and symbol: the chart, its tools panel, its bottom
/// sheets and alerts, and a back button. The contexts, panel and sheets exist from construction; the chart itself is
/// built on initialization, with the pending orders mode and position the parameters give.
/// </summary>
[Export(InstanceKind.Transient, typeof(IPhoneFullScreenChartViewModel))]
public sealed class PhoneFullScreenChartViewModel : PageViewModel<FullScreenChartViewModelParameters>, IPhoneFullScreenChartViewModel
{
    private readonly IChartJsonContext _chartJsonContext;
    /// <summary>
    /// The flag is volatile because Dispose sets it while continuations on the UI-thread scheduler
    /// read it.
    /// </summary>
    private volatile bool _isDisposed;
    private readonly IChartViewModelFactory _chartViewModelFactory;
    private readonly IConnectionStatusUIThreadProvider _connectionStatusProvider;
    private readonly ISymbolContext _symbolContext;
    private readonly IFullScreenChartSymbolSetter _fullScreenChartSymbolSetter;
    private readonly ITaskSchedulersProvider _taskSchedulersProvider;
    private readonly IThreadSafeChartContext _threadSafeChartContext;
    private readonly IThreadSafeChartContextPersistenceBehavior _threadSafeChartContextPersistenceBehavior;
    private IChartViewModel? _chartViewModel;
    /// <summary>
    /// Holds the latest chart build. Continuations compare their task against it to drop results
    /// from builds that a newer one has replaced.
    /// </summary>
    private Task<IChartViewModel>? _createChartViewModelTask;
    /// <summary>
    /// Stays null until InitializeAsync runs. OnSymbolChanged checks it so that no chart is built
    /// before then.
    /// </summary>
    private FullScreenChartViewModelParameters? _parameters;

    public PhoneFullScreenChartViewModel(
        IChartJsonContext chartJsonContext,
        ISymbolContext symbolContext,
        IFullScreenChartSymbolSetter fullScreenChartSymbolSetter,
        IChartViewModelFactory chartViewModelFactory,
        IThreadSafeChartContextFactory threadSafeChartContextFactory,
        Func<IThreadSafeChartContext, IChartJsonContext, IThreadSafeChartContextPersistenceBehavior> threadSafeChartContextPersistenceBehaviorFactory,
        IChartSettingsPersistenceService chartSettingsPersistenceService,
        IChartToolsPanelViewModelFactory chartToolsPanelViewModelFactory,
        IChartSheetViewModelFactory chartSheetViewModelFactory,
        Func<IAlertsPanelViewModel> alertsPanelViewModelFactory,
        IConnectionStatusUIThreadProvider connectionStatusProvider,
        INavigationCommandFactory navigationCommandFactory,
        INavigationService navigationService,
        ITaskSchedulersProvider taskSchedulersProvider,
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IValidationAdapterFactory validationAdapterFactory)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _chartJsonContext = chartJsonContext;
        _symbolContext = symbolContext;
        _fullScreenChartSymbolSetter = fullScreenChartSymbolSetter;
        _chartViewModelFactory = chartViewModelFactory;
        _connectionStatusProvider = connectionStatusProvider;
        _taskSchedulersProvider = taskSchedulersProvider;

        // The new context starts on the Main tools panel. Its plot type, options and main panel
        // come from the JSON context and the persisted chart settings.
        _threadSafeChartContext = threadSafeChartContextFactory.Create(null, SelectedToolsPanel.Main, null, chartJsonContext.ChartPlotType,
            chartSettingsPersistenceService.Options, chartJsonContext.ChartOptions, chartJsonContext.MainChartPanel);
        // The behavior is created with both contexts and is disposed in Dispose.
        _threadSafeChartContextPersistenceBehavior = threadSafeChartContextPersistenceBehaviorFactory(_threadSafeChartContext, chartJsonContext);

        ChartToolsPanelViewModel = chartToolsPanelViewModelFactory.Create(_threadSafeChartContext, chartJsonContext.MainThreadIndicatorService,
            chartJsonContext.MainThreadDrawingRepository, chartJsonContext.ChartFramePeriodContext, chartJsonContext, symbolContext);
        ChartSheetViewModel = chartSheetViewModelFactory.Create(this, _threadSafeChartContext, chartJsonContext.MainThreadIndicatorService,
            chartJsonContext.MainThreadDrawingRepository, chartJsonContext.ChartFramePeriodContext, chartJsonContext, symbolContext);
        // Registering the sheet view model as a validation child makes this page's validation
        // include it.
        AddChildrenForValidation(ChartSheetViewModel);
        AlertsPanelViewModel = alertsPanelViewModelFactory();
        // Back asks navigation to dispose and close this page.
        BackCommand = navigationCommandFactory.Create(() => navigationService.TryDisposeAndClose(this));

        _connectionStatusProvider.Changed += OnConnectionStatusChanged;
        _symbolContext.ValueChanged += OnSymbolChanged;
    }

    public IChartViewModel? ChartViewModel
    {
        get => _chartViewModel;
        private set => SetProperty(ref _chartViewModel, value);
    }

    IChartViewModel IFullScreenChartViewModelBase.ChartViewModel => ChartViewModel!;

    public IChartToolsPanelViewModel ChartToolsPanelViewModel { get; }

    public IChartSheetViewModel ChartSheetViewModel { get; }

    public IAlertsPanelViewModel AlertsPanelViewModel { get; }

    public ConnectionStatusType ConnectionStatus => _connectionStatusProvider.ConnectionStatus;

    public IMobileCommand BackCommand { get; }

    public override string AnalyticScreenId => AnalyticScreen.FullScreenChart;

    protected override async Task InitializeAsync(FullScreenChartViewModelParameters parameters, IPublicCancellationToken cancellationToken)
    {
        ThreadAssert.IsMain();
        await base.InitializeAsync(parameters, cancellationToken);
        // Null parameters become defaults. PositionId is then null, so the tools panel starts on
        // Main and the chart fits only the price graph.
        parameters ??= new FullScreenChartViewModelParameters();
        ChartToolsPanelViewModel.Initialize(parameters);
        ChartSheetViewModel.Initialize(parameters);
        _parameters = parameters;
        // The chart shows the symbol it was opened for (a watchlist row's), and its header names it.
        _chartJsonContext.SymbolName = _symbolContext.Value.Name;
        CreateChart();
    }

    /// <summary>
    /// A symbol picked on the chart becomes the chart's symbol, kept in its JSON, and the chart is built again for it.
    /// </summary>
    private void OnSymbolChanged()
    {
        // A change to the name the chart already has does nothing, so raising the same symbol
        // again never rebuilds the chart.
        if (_symbolContext.Value.Name == _chartJsonContext.SymbolName)
        {
            return;
        }

        _chartJsonContext.SymbolName = _symbolContext.Value.Name;
        // Before initialization the name is only recorded, and InitializeAsync later builds the
        // chart with it.
        if (_parameters != null)
        {
            CreateChart();
        }
    }

    private void CreateChart()
    {
        // _parameters is always set here: InitializeAsync assigns it first, and OnSymbolChanged
        // checks it before calling.
        var parameters = _parameters!;
        // The drawings' settings rows read the chart's symbol (its digits, pip and sizes) from the full-screen chart's provider.
        _fullScreenChartSymbolSetter.SetSymbolName(_symbolContext.Value.Name);

        // The symbol name, position and scale mode are captured now. With no PositionId the chart
        // fits the price graph; with one it fits the graph and the position.
        var factoryParameters = new ChartViewModelFactoryParameters(
            _threadSafeChartContext,
            _symbolContext.Value.Name,
            parameters.PositionId,
            parameters.PendingOrdersVisibilityMode,
            ChartSize.FullScreen,
            parameters.PositionId == null ? ScaleToFitMode.FitPriceGraph : ScaleToFitMode.FitPriceGraphAndPosition,
            _chartJsonContext.MainThreadIndicatorService,
            _chartJsonContext.MainThreadDrawingRepository,
            _chartJsonContext.ChartFramePeriodContext,
            _chartJsonContext);
        // The previous build is handed off for disposal, and the field is cleared before the new
        // build starts.
        DisposeChart();
        // The chart is built on the UI thread; it is assigned there, once built.
        _createChartViewModelTask = Task.Factory.StartNew(() => _chartViewModelFactory.CreateAsyncInUiThread(factoryParameters),
            CancellationToken.None, TaskCreationOptions.None, _taskSchedulersProvider.UIThread).Unwrap();
        // Unwrap turns the task-of-task from StartNew into the chart task. The continuation runs
        // only on success, so a faulted or cancelled build leaves ChartViewModel unchanged.
        _ = _createChartViewModelTask.ContinueWith(task =>
        {
            // After Dispose the chart property is cleared. Otherwise only the latest build is
            // assigned, so an older build that finishes late is ignored and its own DisposeChart
            // continuation disposes it.
            if (_isDisposed)
                ChartViewModel = null;
            else if (task == _createChartViewModelTask)
                ChartViewModel = task.Result;
        }, CancellationToken.None,
            TaskContinuationOptions.OnlyOnRanToCompletion, _taskSchedulersProvider.UIThread);
    }

    /// <summary>
    /// Raising the change makes bindings read ConnectionStatus again, which reads the provider
    /// live.
    /// </summary>
    private void OnConnectionStatusChanged() => RaisePropertyChanged(nameof(ConnectionStatus));

    private void DisposeChart()
    {
        // Disposal waits for the build: the chart is disposed on the UI thread once it completes
        // successfully. A failed build produces nothing to dispose.
        _createChartViewModelTask?.ContinueWith(task => task.Result.Dispose(), CancellationToken.None,
            TaskContinuationOptions.OnlyOnRanToCompletion, _taskSchedulersProvider.UIThread);
        // Clearing the field makes any pending assignment continuation see a different task and
        // skip its result.
        _createChartViewModelTask = null;
    }

    public override void Dispose()
    {
        // The flag is set first, so a build that completes afterwards is never assigned.
        _isDisposed = true;
        _connectionStatusProvider.Changed -= OnConnectionStatusChanged;
        _symbolContext.ValueChanged -= OnSymbolChanged;
        BackCommand.Dispose();
        DisposeChart();
        (ChartToolsPanelViewModel as IDisposable)?.Dispose();
        ChartSheetViewModel.Dispose();
        AlertsPanelViewModel.Dispose();
        _threadSafeChartContextPersistenceBehavior.Dispose();
        base.Dispose();
    }
}
