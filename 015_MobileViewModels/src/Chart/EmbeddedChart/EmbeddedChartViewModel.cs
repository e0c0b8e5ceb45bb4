/*
 * Hosts a chart inside another screen: a chart view model is built asynchronously on the UI thread
 * and published through ChartViewModel and the ChartViewModelCreated event. The chart is rebuilt
 * whenever the symbol name changes, and each previous chart is disposed once its creation task
 * completes. _createChartViewModelTask marks the current build, and completion handlers compare
 * against it so that results from stale builds are dropped. Tap commands switch the timeframe: a
 * short tap uses a quick-switch command or a favorites dialog, and a long tap opens a period
 * selector. A separate command navigates to a full-screen chart. Dispose unsubscribes from the
 * symbol context, disposes the commands and the behavior, then schedules disposal of the chart.
 */
#nullable enable

using Core.Binding.Core;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Core.Tools.Tasks;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Context;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Settings;
using Mobile.ViewModels.Chart.Settings.Period;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Chart.EmbeddedChart
{
  /// <summary>
  /// Base class for embedded charts
  /// </summary>
  public abstract class EmbeddedChartViewModel : ViewModel, IEmbeddedChartViewModel
  {
    private readonly IChartViewModelFactory _chartViewModelFactory;
    private readonly IFavoriteChartFramePeriodPersistenceService _favoriteChartFramePeriodPersistenceService;
    private readonly IShowFavoriteChartFramesDialogCommand _internalSwitchChartFrameCommand;
    private readonly INavigationService _navigationService;
    private readonly PendingOrdersVisibilityMode _pendingOrdersVisibilityMode;
    private readonly Func<IChartFramePeriodContext, IChartJsonContext, IPeriodSelectorTabbedViewModel> _periodSelectorTabbedViewModelFactory;
    private readonly Func<IChartJsonContext, ISymbolContext, IPhoneFullScreenChartViewModel> _phoneFullScreenChartViewModelFactory;
    /// <summary>
    /// Passed both to the chart factory and to the full-screen chart parameters.
    /// </summary>
    private readonly long? _positionId;
    /// <summary>
    /// Changes to this field call OnQuickSwitchCommandChanged.
    /// </summary>
    private readonly IThreadSafeField<IMobileCommand?> _quickSwitchTimeFrameCommandField;
    private readonly ScaleToFitMode _scaleToFitMode;
    private readonly ISymbolContext _symbolContext;
    private readonly ITaskSchedulersProvider _taskSchedulersProvider;
    /// <summary>
    /// Created in the constructor before the first chart build and shared with subclasses. The same
    /// context instance is reused for every rebuilt chart.
    /// </summary>
    protected readonly IThreadSafeChartContext ThreadSafeChartContext;
    private readonly IThreadSafeChartContextPersistenceBehavior _threadSafeChartContextPersistenceBehavior;
    /// <summary>
    /// Stays null until the first creation task completes successfully.
    /// </summary>
    private IChartViewModel? _chartViewModel;
    /// <summary>
    /// Identifies the newest creation task. RecreateChart replaces it, and DisposeChartInUiThread
    /// clears it.
    /// </summary>
    private Task<IChartViewModel>? _createChartViewModelTask;
    /// <summary>
    /// Holds the symbol name of the current chart, so OnSymbolContextChanged can skip notifications
    /// that keep the same name.
    /// </summary>
    private string _symbolName;

    protected EmbeddedChartViewModel(
      IChartJsonContext chartJsonContext,
      ISymbolContext symbolContext,
      long? positionId,
      ScaleToFitMode scaleToFitMode,
      PendingOrdersVisibilityMode pendingOrdersVisibilityMode,
      IChartViewModelFactory chartViewModelFactory,
      Func<IChartFramePeriodContext, IChartJsonContext, IShowFavoriteChartFramesDialogCommand> showFavoriteChartFramePeriodDialogCommandFactory,
      Func<IChartFramePeriodContext, IChartFramePeriodViewModel> chartFramePeriodViewModelFactory,
      ITaskSchedulersProvider taskSchedulersProvider,
      INavigationCommandFactory navigationCommandFactory,
      INavigationService navigationService,
      IThreadSafeChartContextFactory threadSafeChartContextFactory,
      IChartSettingsPersistenceService chartSettingsPersistenceService,
      IFavoriteChartFramePeriodPersistenceService favoriteChartFramePeriodPersistenceService,
      Func<IThreadSafeChartContext, IChartJsonContext, IThreadSafeChartContextPersistenceBehavior> threadSafeChartContextPersistenceBehaviorFactory,
      IMobileRelayCommandFactory mobileRelayCommandFactory,
      Func<IChartFramePeriodContext, IChartJsonContext, IPeriodSelectorTabbedViewModel> periodSelectorTabbedViewModelFactory,
      Func<IChartJsonContext, ISymbolContext, IPhoneFullScreenChartViewModel> phoneFullScreenChartViewModelFactory)
    {
      _symbolContext = symbolContext;
      _symbolName = symbolContext.Value.Name;
      _scaleToFitMode = scaleToFitMode;
      _pendingOrdersVisibilityMode = pendingOrdersVisibilityMode;
      _taskSchedulersProvider = taskSchedulersProvider;
      _navigationService = navigationService;
      _chartViewModelFactory = chartViewModelFactory;
      _favoriteChartFramePeriodPersistenceService = favoriteChartFramePeriodPersistenceService;
      _periodSelectorTabbedViewModelFactory = periodSelectorTabbedViewModelFactory;
      _phoneFullScreenChartViewModelFactory = phoneFullScreenChartViewModelFactory;
      ChartJsonContext = chartJsonContext;
      // ChartFramePeriodContext is read through ChartJsonContext, so ChartJsonContext must be
      // assigned before this line and the next; otherwise the getter would throw
      // NullReferenceException.
      ChartFramePeriodViewModel = chartFramePeriodViewModelFactory(ChartFramePeriodContext);

      _internalSwitchChartFrameCommand = showFavoriteChartFramePeriodDialogCommandFactory(ChartFramePeriodContext, ChartJsonContext);
      SwitchTimeFrameShortTapCommand = mobileRelayCommandFactory.Create(SwitchTimeframe);
      SwitchTimeFrameLongTapCommand = mobileRelayCommandFactory.Create(ShowPeriodSelector);
      _positionId = positionId;
      // This must run before RecreateChart, because the factory parameters carry this context.
      ThreadSafeChartContext = threadSafeChartContextFactory.Create(default, SelectedToolsPanel.Main, null, ChartJsonContext.ChartPlotType,
        chartSettingsPersistenceService.Options, ChartJsonContext.ChartOptions, ChartJsonContext.MainChartPanel);
      _threadSafeChartContextPersistenceBehavior = threadSafeChartContextPersistenceBehaviorFactory(ThreadSafeChartContext, ChartJsonContext);
      ShowFullScreenChartCommand = navigationCommandFactory.Create(ShowFullScreenChart);
      _quickSwitchTimeFrameCommandField = ThreadSafeFields.CreateMutable<IMobileCommand?>(this, OnQuickSwitchCommandChanged);
      // The first build runs after every dependency is assigned. The symbol subscription follows
      // it, so this initial build is not triggered twice.
      RecreateChart();
      _symbolContext.ValueChanged += OnSymbolContextChanged;
    }

    /// <summary>
    /// Setting a non-null command raises a change notification for SwitchTimeFrameShortTapCommand,
    /// because the short-tap behavior depends on this command.
    /// </summary>
    public IMobileCommand? QuickSwitchTimeFrameCommand
    {
      get => _quickSwitchTimeFrameCommandField.Get();
      set => _quickSwitchTimeFrameCommandField.Set(value, nameof(QuickSwitchTimeFrameCommand));
    }

    public IChartViewModel? ChartViewModel
    {
      get => _chartViewModel;
      // The setter raises PropertyChanged on every assignment, even when the value is unchanged.
      set
      {
        _chartViewModel = value;
        RaisePropertyChanged(nameof(ChartViewModel));
      }
    }

    /// <summary>
    /// Raised on the UI thread, right after ChartViewModel is assigned from the newest task.
    /// </summary>
    public event Action? ChartViewModelCreated;

    public IMobileCommand ShowFullScreenChartCommand { get; }

    public IMobileCommand SwitchTimeFrameShortTapCommand { get; }

    public IMobileCommand SwitchTimeFrameLongTapCommand { get; }

    public IChartFramePeriodViewModel ChartFramePeriodViewModel { get; }

    protected abstract bool IsSymbolTradeAvailable { get; }
    protected abstract bool ShowPositionsAndOrdersOptions { get; }
    public IChartFramePeriodContext ChartFramePeriodContext => ChartJsonContext.ChartFramePeriodContext;
    public IChartJsonContext ChartJsonContext { get; }

    /// <summary>
    /// Schedules disposal of any previous chart, then starts a new build for the current symbol at
    /// embedded size.
    /// </summary>
    private void RecreateChart()
    {
      DisposeChartInUiThread();
      var factoryParameters = new ChartViewModelFactoryParameters(
        ThreadSafeChartContext,
        _symbolContext.Value.Name,
        _positionId,
        _pendingOrdersVisibilityMode,
        ChartSize.Embedded,
        _scaleToFitMode,
        ChartJsonContext.MainThreadIndicatorService,
        ChartJsonContext.MainThreadDrawingRepository,
        ChartFramePeriodContext,
        ChartJsonContext);
      _createChartViewModelTask = _chartViewModelFactory.CreateAsyncInUiThread(factoryParameters);
      // The continuation runs on the UI scheduler and only when the task ran to completion. A
      // faulted or cancelled build therefore leaves ChartViewModel unchanged and raises no event.
      _createChartViewModelTask.ContinueWith(OnChartViewModelCreated, null, CancellationToken.None,
        TaskContinuationOptions.OnlyOnRanToCompletion, _taskSchedulersProvider.UIThread);
    }

    private void DisposeChartInUiThread()
    {
      // With no continuation options, the disposal continuation runs after the old task finishes,
      // even if it is still pending.
      _createChartViewModelTask?.ContinueWith(DisposeChartViewModel, _taskSchedulersProvider.UIThread);
      // Clearing the field makes a pending OnChartViewModelCreated for the old task see a
      // mismatch, so it ignores the result.
      _createChartViewModelTask = null;
    }

    private void OnSymbolContextChanged()
    {
      // Only a change in name triggers a rebuild; other changes to the symbol value are ignored.
      if (_symbolName == _symbolContext.Value.Name) return;
      _symbolName = _symbolContext.Value.Name;
      RecreateChart();
    }

    private void OnQuickSwitchCommandChanged(IMobileCommand? value)
    {
      // Clearing the quick-switch command to null raises no notification.
      if (value is not null)
        RaisePropertyChanged(nameof(SwitchTimeFrameShortTapCommand));
    }

    private void ShowPeriodSelector()
    {
      var periodSelector = _periodSelectorTabbedViewModelFactory(ChartFramePeriodContext, ChartJsonContext);
      // Initialization is not awaited; the selector is pushed right away.
      periodSelector.InitializeAsync(new TabbedViewModelInitParameters<PeriodSelectorTabKind>());
      _navigationService.Push(periodSelector);
    }

    /// <summary>
    /// The quick-switch command is used only when at least one favorite period exists and the
    /// command is set. With no favorites, or with favorites but no command, the favorites dialog
    /// command runs instead.
    /// </summary>
    private void SwitchTimeframe()
    {
      if (_favoriteChartFramePeriodPersistenceService.Items.Any())
      {
        if (QuickSwitchTimeFrameCommand is not null)
        {
          QuickSwitchTimeFrameCommand?.Execute();
        }
        else
        {
          _internalSwitchChartFrameCommand.Execute();
        }
      }
      else
      {
        _internalSwitchChartFrameCommand.Execute();
      }
    }

    private void ShowFullScreenChart()
    {
      // IsSymbolTradeAvailable and ShowPositionsAndOrdersOptions come from the subclass and are
      // read once, at the moment of the tap.
      var parameters = new FullScreenChartViewModelParameters
      {
        PendingOrdersVisibilityMode = _pendingOrdersVisibilityMode,
        IsSymbolTradeAvailable = IsSymbolTradeAvailable,
        ShowPositionsAndOrdersOptions = ShowPositionsAndOrdersOptions,
        PositionId = _positionId
      };
      var phone = _phoneFullScreenChartViewModelFactory(ChartJsonContext, _symbolContext);
      // Initialization is not awaited before the full-screen chart is pushed.
      phone.InitializeAsync(parameters);
      _navigationService.Push(phone);
    }

    private void OnChartViewModelCreated(Task<IChartViewModel> task, object state)
    {
      ThreadAssert.IsUI();
      // Results of builds superseded by RecreateChart or Dispose are dropped here. Their charts
      // are disposed by DisposeChartViewModel instead.
      if (task != _createChartViewModelTask) return;
      // Result does not block, since this continuation runs only after the task has completed
      // successfully.
      ChartViewModel = task.Result;
      ChartViewModelCreated.Raise();
    }

    private static void DisposeChartViewModel(Task<IChartViewModel> task)
    {
      ThreadAssert.IsUI();
      // Disposes the chart made by the task, whether or not it was ever published through
      // ChartViewModel.
      task.Result.Dispose();
    }

    public override void Dispose()
    {
      // Unsubscribing first keeps a symbol change during disposal from starting a new build.
      _symbolContext.ValueChanged -= OnSymbolContextChanged;
      ShowFullScreenChartCommand.Dispose();
      _internalSwitchChartFrameCommand.Dispose();
      QuickSwitchTimeFrameCommand?.Dispose();
      ChartFramePeriodViewModel.Dispose();
      SwitchTimeFrameShortTapCommand.Dispose();
      SwitchTimeFrameLongTapCommand.Dispose();
      _quickSwitchTimeFrameCommandField.Dispose();
      _threadSafeChartContextPersistenceBehavior.Dispose();
      // Disposes the current chart asynchronously on the UI thread. Clearing the task also makes
      // any pending creation handler ignore its result.
      DisposeChartInUiThread();
      base.Dispose();
    }
  }
}
