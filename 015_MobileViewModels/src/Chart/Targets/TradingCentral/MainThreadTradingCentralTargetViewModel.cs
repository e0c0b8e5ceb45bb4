/*
 * Keeps the TradingCentral target and its support/resistance level view models for one chart panel
 * in step with the chart's state. The constructor subscribes to frame period, targets option,
 * target settings, symbol replacement and broker configuration events, and each of them can lead
 * to RecreateTarget. RecreateTarget cancels any pending request, drops the target and levels, then
 * runs InitializeTarget again. InitializeTarget fetches the target for the current symbol alias
 * and term, waits until it is ready and then builds Levels; later updates of that target rebuild
 * only the levels. Dispose unhooks every event before tearing the same state down.
 */
using System;
using System.Collections.Generic;

using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Extensions;
using Mobile.Domain.Parameters;
using Mobile.Domain.ReferenceCounter;
using Mobile.Domain.Trading.Signals;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.Domain.Trading.Signals.TradingCentral;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Targets.Common.Settings;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Levels.Factories;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral;

[Export(InstanceKind.templatePerDependency, typeof(IMainThreadTradingCentralTargetViewModel))]
public class
    MainThreadTradingCentralTargetViewModel : ViewModel, IMainThreadTradingCentralTargetViewModel
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MainThreadTradingCentralTargetViewModel));

    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;

    private readonly IChartContext _chartContext;

    private readonly IPanelContext _panelContext;

    private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;

    private readonly ITargetSettingsService _targetSettingsService;

    private readonly ITradingCentralLevelViewModelCollectionMasterFactory _tradingCentralLevelViewModelCollectionMasterFactory;

    private readonly ITradingCentralTargetRepository _tradingCentralTargetRepository;

    /// <summary>
    /// UI-thread view of _mobileLevelViewModels; both are null while no target is loaded or the
    /// loaded one is not ready yet.
    /// </summary>
    private IUIThreadCollection<ITradingCentralLevelWrapperViewModel>? _levels;

    private IEnumerable<ITradingCentralLevelWrapperViewModel>? _mobileLevelViewModels;

    private bool _isTradingCentralEnabledInBrokerConfiguration;

    private ITradingCentralTarget? _target;

    /// <summary>
    /// Handle returned by the repository; _target is taken from its Value, and the handle is
    /// disposed whenever the target is dropped.
    /// </summary>
    private IRW<ITradingCentralTarget>? _targetArc;

    /// <summary>
    /// Token of the target request still awaiting ReadyAsync; null once that request has finished
    /// or been cancelled.
    /// </summary>
    private IPrivateCancellationToken? _targetRequestCancellationToken;

    public MainThreadTradingCentralTargetViewModel(IPanelContext panelContext,
                                                   ITradingCentralTargetRepository tradingCentralTargetRepository,
                                                   ITradingCentralLevelViewModelCollectionMasterFactory tradingCentralLevelViewModelCollectionMasterFactory,
                                                   IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                                   ITargetSettingsService targetSettingsService,
                                                   IBrokerConfigurationRepository brokerConfigurationRepository)
    {
        _panelContext = panelContext;
        _tradingCentralTargetRepository = tradingCentralTargetRepository;
        _tradingCentralLevelViewModelCollectionMasterFactory = tradingCentralLevelViewModelCollectionMasterFactory;
        _privateCancellationTokenFactory = privateCancellationTokenFactory;
        _targetSettingsService = targetSettingsService;
        _brokerConfigurationRepository = brokerConfigurationRepository;
        // The broker flag is cached so the change handler can tell whether ShowTradingCentral
        // actually flipped.
        _isTradingCentralEnabledInBrokerConfiguration = _brokerConfigurationRepository.CurrentBrokerConfiguration.ShowTradingCentral;
        _chartContext = _panelContext.ChartContext;
        
        _panelContext.ChartContext.ChartFramePeriodContext.UpdatedInMainThread += OnChartSettingsServiceChartFramePeriodChanged;
        _panelContext.ChartContext.ThreadSafeChartContext.ChartTargetsOptionContext.ChangedInMainThread += OnChartOptionsChanged;
        _targetSettingsService.Updated += RecreateTarget;
        _chartContext.SymbolWrapper.MainThreadReplaced += RecreateTarget;
        _brokerConfigurationRepository.CurrentBrokerConfigurationChanged += OnBrokerConfigurationOnCurrentBrokerConfigurationChanged;

        // If the target is disabled or no symbol is set, this returns without a request, and a
        // later event has to start it.
        InitializeTarget();
    }

    /// <summary>
    /// All three must hold: a full-screen chart, the targets option switched on in the chart
    /// options, and TradingCentral shown by the current broker configuration.
    /// </summary>
    private bool IsTargetEnabled => _chartContext.ChartSize == ChartSize.FullScreen
                                 && _panelContext.ChartContext.ThreadSafeChartContext.ChartTargetsOptionContext.MainThreadValue
                                 && _isTradingCentralEnabledInBrokerConfiguration;

    private TargetTerm CurrentTargetTerm => _panelContext.ChartContext.ChartFramePeriodContext.ChartFramePeriod.ToTargetTerm();

    public IUIThreadCollection<ITradingCentralLevelWrapperViewModel>? Levels
    {
        get => _levels;
        private set
        {
            _levels = value;
            RaisePropertyChanged(nameof(Levels));
        }
    }

    /// <summary>
    /// Recreates only when ShowTradingCentral changes value, so broker configuration changes that
    /// leave it as it was keep the loaded target and levels.
    /// </summary>
    private void OnBrokerConfigurationOnCurrentBrokerConfigurationChanged()
    {
        var isTradingCentralEnabled = _brokerConfigurationRepository.CurrentBrokerConfiguration.ShowTradingCentral;

        if (_isTradingCentralEnabledInBrokerConfiguration == isTradingCentralEnabled)
        {
            return;
        }

        _isTradingCentralEnabledInBrokerConfiguration = isTradingCentralEnabled;
        RecreateTarget();
    }

    private void OnChartOptionsChanged()
    {
        RecreateTarget();
    }

    /// <summary>
    /// Different frame periods can map to the same TargetTerm; the loaded target then already
    /// matches and is kept. With no target loaded it always recreates, and InitializeTarget returns
    /// early if the target is disabled.
    /// </summary>
    private void OnChartSettingsServiceChartFramePeriodChanged()
    {
        if (_target is not null && CurrentTargetTerm == _target.Term)
        {
            return; // Chart frame period didn't change for trading central term, so don't reload data
        }

        RecreateTarget();
    }

    private void RecreateTarget()
    {
        // Cancelling first makes an InitializeTarget still awaiting ReadyAsync return without
        // building levels from the target that is about to be disposed.
        DisposeRequestCancellationToken();
        UnsubscribeAndDisposeTarget();
        DisposeLevels();

        InitializeTarget();
    }

    /// <summary>
    /// Runs on the target's Updated event: the target stays and only the level view models are
    /// rebuilt from its new data.
    /// </summary>
    private void RecreateLevels()
    {
        DisposeLevels();

        InitializeLevels();
    }

    /// <summary>
    /// async void, so the constructor and event handlers fire and forget it; cancellation
    /// exceptions are swallowed below, and a newer call abandons this one through the request
    /// token.
    /// </summary>
    private async void InitializeTarget()
    {
        var actualSymbol = _chartContext.SymbolWrapper.MainThreadSymbol;

        _logger.Info($"{nameof(InitializeTarget)} {nameof(IsTargetEnabled)}: {IsTargetEnabled}, symbolAlias: {actualSymbol?.TradingCentralAlias}");
        if (!IsTargetEnabled || actualSymbol is null)
        {
            return;
        }

        var tradingCentralAlias = actualSymbol.TradingCentralAlias;

        var requestCancellationToken = _privateCancellationTokenFactory.Create();
        _targetRequestCancellationToken = requestCancellationToken;
        _targetArc = _tradingCentralTargetRepository.GetSingleTarget(tradingCentralAlias, CurrentTargetTerm);
        _target = _targetArc.Value;

        try
        {
            // From here on each target update rebuilds the levels; UnsubscribeAndDisposeTarget
            // removes this handler.
            _target.Updated += RecreateLevels;

            await _target.ReadyAsync(requestCancellationToken.PublicToken);
            // The local token is checked, not the field, because a RecreateTarget or Dispose
            // during the wait cancels this token and replaces or clears the field; the fields then
            // belong to that newer state and must be left alone.
            if (requestCancellationToken.IsCanceled)
            {
                return;
            }

            // The request has completed, so its token is dropped; a later RecreateTarget then
            // finds no pending request to cancel.
            DisposeRequestCancellationToken();
            InitializeLevels();
        }
        catch (OperationCanceledException)
        {
        }
    }

    private void InitializeLevels()
    {
        // The factory builds the level view models from the loaded target and the display-all
        // setting; NotNull requires a target, which exists because this runs only after ReadyAsync
        // or from the target's own Updated event.
        _mobileLevelViewModels = _tradingCentralLevelViewModelCollectionMasterFactory.Create(_panelContext, _target.NotNull(), _targetSettingsService.DisplayAllSupportResistances);

        Levels = _mobileLevelViewModels.AsUIThreadCollection();
    }

    /// <summary>
    /// Disposes each level view model, then the UI-thread collection, and sets Levels to null,
    /// which raises PropertyChanged so bindings clear.
    /// </summary>
    private void DisposeLevels()
    {
        _mobileLevelViewModels?.DisposeAll();
        _mobileLevelViewModels = null;

        Levels?.Dispose();
        Levels = null;
    }

    /// <summary>
    /// The Updated handler is removed before the handle is disposed, so no update reaches
    /// RecreateLevels once the target is released.
    /// </summary>
    private void UnsubscribeAndDisposeTarget()
    {
        if (_target is not null)
        {
            _target.Updated -= RecreateLevels;
        }

        _targetArc?.Dispose();

        _targetArc = null;
        _target = null;
    }

    /// <summary>
    /// Cancels and forgets the pending request's token; does nothing when no request is pending.
    /// </summary>
    private void DisposeRequestCancellationToken()
    {
        var cancellationToken = _targetRequestCancellationToken;
        _targetRequestCancellationToken = null;

        cancellationToken?.Cancel();
    }

    /// <summary>
    /// Handlers are removed first so no event can start a new target while the current one is being
    /// torn down.
    /// </summary>
    public override void Dispose()
    {
        _panelContext.ChartContext.ChartFramePeriodContext.UpdatedInMainThread -= OnChartSettingsServiceChartFramePeriodChanged;
        _panelContext.ChartContext.ThreadSafeChartContext.ChartTargetsOptionContext.ChangedInMainThread -= OnChartOptionsChanged;
        _targetSettingsService.Updated -= RecreateTarget;
        _chartContext.SymbolWrapper.MainThreadReplaced -= RecreateTarget;
        _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= OnBrokerConfigurationOnCurrentBrokerConfigurationChanged;

        DisposeRequestCancellationToken();
        UnsubscribeAndDisposeTarget();
        DisposeLevels();

        base.Dispose();
    }
}
