/*
 * Keeps a full-screen chart's list of level view models in step with the BBSP target fetched for
 * the chart's current symbol. The constructor subscribes to the chart-targets option, to the
 * symbol wrapper's replacement and to the settings service, then calls InitializeTarget. Option or
 * symbol changes tear everything down and rebuild it through RecreateTarget, while settings or
 * target updates rebuild only the levels. InitializeTarget takes the target from the repository
 * and waits for it to be ready under a fresh cancellation token before it builds Levels. The
 * token, _targetRw, _target and the levels are shared state that teardown resets in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.ReferenceCounter;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Targets.Bbsp.Levels;
using Mobile.ViewModels.Chart.Targets.Common.Settings;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.Domain.Extensions;

namespace Mobile.ViewModels.Chart.Targets.Bbsp
{
    [Export(typeof(IMainThreadBbspTargetViewModel), InstanceKind.ViewModel)]
    public class MainThreadBbspTargetViewModel : ViewModel, IMainThreadBbspTargetViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MainThreadBbspTargetViewModel));
        private readonly IChartContext _chartContext;
        private readonly IThreadSafeContext<bool> _chartOptionContext;
        private readonly IBbspLevelViewModelCollectionFactory _levelViewModelCollectionFactory;
        private readonly IPanelContext _panelContext;
        private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
        private readonly IBbspTargetRepository _targetRepository;
        private readonly ITargetSettingsService _targetSettingsService;
        private IUIThreadCollection<IBbspLevelViewModel>? _levels;
        /// <summary>
        /// Level view models currently shown. It starts as an empty array so DisposeLevels has
        /// something to dispose even before any target was loaded.
        /// </summary>
        private IReadOnlyCollection<IBbspLevelViewModel> _mobileLevelViewModels;
        private IBbspTarget? _target;
        /// <summary>
        /// Set while InitializeTarget waits for readiness, and cleared when the wait completes or
        /// is cancelled.
        /// </summary>
        private IPrivateCancellationToken? _targetRequestCancellationToken;
        /// <summary>
        /// UnsubscribeAndDisposeTarget disposes this handle and drops _target, which was read from
        /// its Value.
        /// </summary>
        private IRW<IBbspTarget>? _targetRw;

        public MainThreadBbspTargetViewModel(
            IPanelContext panelContext,
            IBbspTargetRepository targetRepository,
            IBbspLevelViewModelCollectionFactory levelViewModelCollectionFactory,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            ITargetSettingsService targetSettingsService)
        {
            _panelContext = panelContext;
            _targetRepository = targetRepository;
            _levelViewModelCollectionFactory = levelViewModelCollectionFactory;
            _privateCancellationTokenFactory = privateCancellationTokenFactory;
            _targetSettingsService = targetSettingsService;

            _chartContext = _panelContext.ChartContext;

            _chartOptionContext = _panelContext.ChartContext.ThreadSafeChartContext.ChartTargetsOptionContext;

            _mobileLevelViewModels = new IBbspLevelViewModel[] { };

            _chartOptionContext.ChangedInMainThread += RecreateTarget;
            _chartContext.SymbolWrapper.MainThreadReplaced += RecreateTarget;
            _targetSettingsService.Updated += RecreateLevels;

            InitializeTarget();
        }

        /// <summary>
        /// With either condition false, InitializeTarget returns before requesting anything, and
        /// Levels stays null.
        /// </summary>
        private bool IsTargetEnabled => _chartContext.ChartSize == ChartSize.FullScreen && _chartOptionContext.MainThreadValue;

        public IUIThreadCollection<IBbspLevelViewModel>? Levels
        {
            get => _levels;
            // Raising PropertyChanged lets bindings pick up the new collection or the null set
            // during teardown.
            private set
            {
                _levels = value;
                RaisePropertyChanged(nameof(Levels));
            }
        }

        /// <summary>
        /// Full rebuild for option or symbol changes. The token is cancelled first, so a wait still
        /// running in InitializeTarget is cancelled rather than going on to build levels. Then the
        /// old target is unsubscribed and released and its levels are disposed, before a new
        /// request starts.
        /// </summary>
        private void RecreateTarget()
        {
            DisposeRequestCancellationToken();
            UnsubscribeAndDisposeTarget();
            DisposeLevels();

            InitializeTarget();
        }

        /// <summary>
        /// Rebuilds only the level view models against the current _target, for display-setting
        /// changes and the target's own updates.
        /// </summary>
        private void RecreateLevels()
        {
            DisposeLevels();
            InitializeLevels();
        }

        /// <summary>
        /// Runs fire-and-forget from the constructor and from RecreateTarget, so nobody awaits it;
        /// Levels appears only after the target reports ready.
        /// </summary>
        private async void InitializeTarget()
        {
            var symbol = _chartContext.SymbolWrapper.MainThreadSymbol;

            _logger.Info($"{nameof(InitializeTarget)} IsTargetEnabled: {IsTargetEnabled}, symbolAlias: {symbol?.TradingCentralAlias}");

            if (!IsTargetEnabled || symbol is null)
            {
                return;
            }

            _targetRequestCancellationToken = _privateCancellationTokenFactory.Create();
            _targetRw = _targetRepository.GetSingleTarget(symbol.BbspAlias);
            _target = _targetRw.Value;

            try
            {
                // Subscribed before the wait, so an update raised while waiting also rebuilds the
                // levels. UnsubscribeAndDisposeTarget removes this handler.
                _target.Updated += RecreateLevels;

                await _target.ReadyAsync(_targetRequestCancellationToken.PublicToken);

                // The wait is over, so the token is cancelled and cleared; a later RecreateTarget
                // then has nothing pending to cancel.
                DisposeRequestCancellationToken();

                InitializeLevels();
            }
            catch (OperationCanceledException)
            {
                // Task can be canceled while waiting for the model to become ready
            }
        }

        private void InitializeLevels()
        {
            // The factory receives the DisplayAllSupportResistances setting, so that setting
            // decides which levels are built. With no target, as after teardown, Levels becomes an
            // empty collection rather than null.
            if (_target != null)
                _mobileLevelViewModels =
                    _levelViewModelCollectionFactory.Create(_target, _targetSettingsService.DisplayAllSupportResistances, _panelContext);
            else
                _mobileLevelViewModels = new IBbspLevelViewModel[] { };

            Levels = _mobileLevelViewModels.AsUIThreadCollection();
        }

        private void DisposeLevels()
        {
            var levels = Levels;

            // Levels is nulled first so property-changed listeners drop the old collection before
            // its items and the wrapper are disposed.
            Levels = null;

            _mobileLevelViewModels.DisposeAll();
            levels?.Dispose();
        }

        private void UnsubscribeAndDisposeTarget()
        {
            if (_target != null)
                _target.Updated -= RecreateLevels;

            _targetRw?.Dispose();
            _targetRw = null;
            _target = null;
        }

        private void DisposeRequestCancellationToken()
        {
            // The field is cleared before cancelling, so a second call, such as RecreateTarget
            // followed by Dispose, finds nothing to cancel.
            var cancellationToken = _targetRequestCancellationToken;

            _targetRequestCancellationToken = null;

            cancellationToken?.Cancel();
        }

        #region IDisposable

        public override void Dispose()
        {
            // Handlers are removed first so no rebuild can start during teardown; the remaining
            // steps follow the same order as RecreateTarget.
            _chartOptionContext.ChangedInMainThread -= RecreateTarget;
            _chartContext.SymbolWrapper.MainThreadReplaced -= RecreateTarget;
            _targetSettingsService.Updated -= RecreateLevels;

            DisposeRequestCancellationToken();
            UnsubscribeAndDisposeTarget();
            DisposeLevels();

            base.Dispose();
        }

        #endregion
    }
}
