/*
 * Drives the create-order screen. InitializeAsync resolves a starting symbol, builds one set of
 * contexts (size, side, entry price, expiry, comment, stop loss, lanmeTor, stop-limit range,
 * after-place-order navigation) and hands them to a tab collection whose tab view models all share
 * them. The selected tab is initialized at once and the others in a later main-thread dispatcher
 * job. Symbol changes move both ways between this screen's symbol watcher and the tablet
 * full-screen chart context. Dispose unhooks those events and releases what was created. If the
 * caller's TaskCompletionSource is still pending, Dispose completes it with false and a snapshot
 * of the current context values.
 */
using System.Runtime.CompilerServices;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Performance;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using JetBrains.Annotations;
using Mobile.LocalizedStrings;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Context;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Localization;
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.Limit;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.Stop;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.StopLimit;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.TabCollection;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Instrumentation.ContextWatcher;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Symbols.Trade;
using Mobile.ViewModels.Symbols.Watcher;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder
{
    [Export(InstanceKind.PerLifetimeScope, typeof(ICreateOrderViewModel), typeof(CreateOrderViewModel))]
    [UsedImplicitly(ImplicitUseKindFlags.InstantiatedWithFixedConstructorSignature, ImplicitUseTargetFlags.WithMembers)]
    public class CreateOrderViewModel :
        TabbedPageViewModel<CreateOrderViewModelParameters, CreateOrderTabKind>,
        ICreateOrderViewModel
    {
        /// <summary>
        /// Backing store for BackButtonType. It starts as Back in the constructor, is overwritten
        /// from the parameters in InitializeAsync, and may be switched by
        /// OnSelectedTabViewModelChanged.
        /// </summary>
        private readonly IThreadSafeField<BackButtonType> _backButtonType;
        private readonly IBrokerSpecificStringsProvider _brokerSpecificStringsProvider;
        private readonly ICloseScreenService _closeScreenService;
        private readonly IContextFactory _contextFactory;
        private readonly Func<CreateOrderContext, ICreateOrderTabCollection> _createOrderTabCollectionFactory;
        private readonly IDeviceInfoProvider _deviceInfoProvider;
        /// <summary>
        /// Handle returned by SaveState on the highlighted chart price repository when the screen
        /// is built. It is held for the screen's lifetime and disposed in Dispose.
        /// </summary>
        private readonly IDisposable _highlightedItemsState;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly INavigationService _mvxNavigationService;
        private readonly IOpenedFromFullScreenChartScreensService _openedFromFullScreenChartScreensService;
        private readonly IPopupNotificationService _popupNotificationService;
        private readonly ISingleStatePopupNotificationFactory _singleStatePopupNotificationFactory;
        private readonly ISizePersistenceServiceFactory _sizePersistenceServiceFactory;
        private readonly ISymbolContextFactoryWithoutLifetimeScope _symbolContextFactoryWithoutLifetimeScope;
        private readonly ISymbolContextWatcherFactory _symbolContextWatcherFactory;
        private readonly ISymbolDefaultSizeService _symbolDefaultSizeService;
        private readonly Func<ISymbolContext, ISymbolStatusMessageForCreateOrderViewModel> _symbolStatusMessageForCreateOrderViewModelFactory;
        private readonly ISymbolStatusValueSourceFactory _symbolStatusValueSourceFactory;
        private readonly ITabletFullScreenChartContext _tabletFullScreenChartContext;
        /// <summary>
        /// This and the other mutable context fields below are assigned in InitializeContexts, so
        /// they are null until InitializeAsync has reached that step.
        /// </summary>
        private IAfterPlaceOrderNavigationActionContext _afterPlaceOrderNavigationActionContext;
        private ICommentContext _commentContext;

        private ICreateOrderTabCollection _createOrderTabCollection;

        private IEntryPriceContext _entryPriceContext;

        /// <summary>
        /// Created only when the parameters carry a symbol name, for the entry-price wait. It is
        /// kept in a field so Dispose can release it.
        /// </summary>
        private EntryPriceReadyStatusProviderWrapper _entryStatusAwaitingWrapper;
        /// <summary>
        /// Copied from the parameters. It gates the NotifyScreenOpened/NotifyScreenClosed pair and
        /// the smartphone back-button switching.
        /// </summary>
        private bool _isFromFullScreenChart;
        private IOrderExpiryContext _orderExpiryContext;
        private ISizeContext _sizeContext;

        private ISizePersistenceService _sizePersistenceService;
        private IStopLimitRangeContext _stopLimitRangeContext;

        private IStopLossContext _stopLossContext;
        private ISymbolContext _symbolContext;

        /// <summary>
        /// ItemNotFound closes the screen, and changes to its context value are pushed to the
        /// tablet chart context.
        /// </summary>
        private IRepositoryContextWatcher<Mobile.Domain.Symbols.ISymbol> _symbolContextWatcher;
        private IValueSourcePerDependency<Mobile.Domain.Symbols.SymbolStatus.ISymbolStatus> _symbolStatusValueSource;
        private ITabViewModel[] _tabViewModels;
        private ILanmeTorContext _lanmeTorContext;
        /// <summary>
        /// Same instance as the parameters' TaskCompletionSource, which is also handed to the
        /// after-place-order navigation context. Dispose completes it only if it is still pending.
        /// </summary>
        private TaskCompletionSource<CreateOrderResult> _taskCompletionSource;

        /// <summary>
        /// Linked to the initialization token and cancelled after the entry-price timeout. It stays
        /// null unless the entry-price wait ran.
        /// </summary>
        private CancellationTokenSource _timeoutToken;
        private IContext<TradeSide> _tradeSideContext;

        /// <summary>
        /// Only stores dependencies and creates the close-screen service, the back-button field and
        /// the saved highlight state. All symbol-dependent setup waits for InitializeAsync.
        /// </summary>
        public CreateOrderViewModel(IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
            INavigationService mvxNavigationService,
            IMainThreadDispatcher mainThreadDispatcher,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
            ISymbolDefaultSizeService symbolDefaultSizeService,
            ISizePersistenceServiceFactory sizePersistenceServiceFactory,
            IScreenAnalyticService screenAnalyticService,
            ITabletFullScreenChartContext tabletFullScreenChartContext,
            IOpenedFromFullScreenChartScreensService openedFromFullScreenChartScreensService,
            Func<ISymbolContext, ISymbolStatusMessageForCreateOrderViewModel> symbolStatusMessageForCreateOrderViewModelFactory,
            Func<CreateOrderContext, ICreateOrderTabCollection> createOrderTabCollectionFactory,
            IContextFactory contextFactory,
            ISymbolContextFactoryWithoutLifetimeScope symbolContextFactoryWithoutLifetimeScope,
            IHighlightedChartPriceScrollableItemsRepository highlightedChartPriceScrollableItemsRepository,
            ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory,
            ISymbolContextWatcherFactory symbolContextWatcherFactory,
            IDeviceInfoProvider deviceInfoProvider,
            ICurrentCultureService currentCultureService,
            ICloseScreenServiceFactory closeScreenServiceFactory,
            IValidationAdapterFactory validationAdapterFactory,
            IPopupNotificationService popupNotificationService,
            ISingleStatePopupNotificationFactory singleStatePopupNotificationFactory) : base(mainThreadDispatcher,
            privateCancellationTokenFactory,
            fluidOnBoardingRibbonViewModelFactory,
            screenAnalyticService, currentCultureService, validationAdapterFactory)
        {
            _brokerSpecificStringsProvider = brokerSpecificStringsProvider;
            _mvxNavigationService = mvxNavigationService;
            _mainThreadDispatcher = mainThreadDispatcher;
            _symbolDefaultSizeService = symbolDefaultSizeService;
            _sizePersistenceServiceFactory = sizePersistenceServiceFactory;
            _tabletFullScreenChartContext = tabletFullScreenChartContext;
            _openedFromFullScreenChartScreensService = openedFromFullScreenChartScreensService;
            _symbolStatusMessageForCreateOrderViewModelFactory = symbolStatusMessageForCreateOrderViewModelFactory;
            _createOrderTabCollectionFactory = createOrderTabCollectionFactory;
            _contextFactory = contextFactory;
            _symbolContextFactoryWithoutLifetimeScope = symbolContextFactoryWithoutLifetimeScope;
            _symbolStatusValueSourceFactory = symbolStatusValueSourceFactory;
            _symbolContextWatcherFactory = symbolContextWatcherFactory;
            _deviceInfoProvider = deviceInfoProvider;
            _popupNotificationService = popupNotificationService;
            _singleStatePopupNotificationFactory = singleStatePopupNotificationFactory;
            _closeScreenService =
                closeScreenServiceFactory.CreateAndInitializeCloseScreenService(this);
            // Back is only the value until InitializeAsync applies parameters.BackButton, which
            // defaults to Cancel.
            _backButtonType = ThreadSafeFields.CreateMutable(this, BackButtonType.Back);
            using (SystemTrace.Measure(nameof(CreateOrderViewModel) + " ctor"))
            {
                _highlightedItemsState = highlightedChartPriceScrollableItemsRepository.SaveState();
            }
        }

        public ISymbolStatusMessageForCreateOrderViewModel? SymbolStatusMessageViewModel { get; private set; }

        public BackButtonType BackButtonType
        {
            get => _backButtonType.Get();
            private set => _backButtonType.Set(value);
        }

        public override string? Title => _brokerSpecificStringsProvider.CreateOrderPageTitle;

        /// <summary>
        /// Maps each tab kind listed here to the view model interface the tabbed base page uses for
        /// it.
        /// </summary>
        protected override Dictionary<CreateOrderTabKind, Type> TabKindToViewModelTypeDictionary { get; } = new()
        {
            { CreateOrderTabKind.Market, typeof(INewMarketOrderTabViewModelBase) },
            { CreateOrderTabKind.Limit, typeof(INewLimitPendingOrderTabViewModel) },
            { CreateOrderTabKind.Stop, typeof(INewStopPendingOrderTabViewModel) },
            { CreateOrderTabKind.StopLimit, typeof(INewStopLimitPendingOrderTabViewModel) }
        };

        /// <summary>
        /// Copies the tablet chart's symbol into the watcher's context. It does nothing before
        /// InitializeContexts has created the watcher, or while the chart has no symbol.
        /// </summary>
        private void UpdateSymbolFromGlobalContext()
        {
            if (_symbolContextWatcher != null && _tabletFullScreenChartContext.Symbol != null)
            {
                _symbolContextWatcher.Context.Value = _tabletFullScreenChartContext.Symbol;
            }
        }

        /// <summary>
        /// Order matters here. The contexts must exist before InitializeTabs builds the shared
        /// CreateOrderContext. Prefilled order data is applied only after the tabs exist and the
        /// entry-price wait is over, so it lands in contexts the tabs already hold.
        /// </summary>
        protected override async Task InitializeAsync(CreateOrderViewModelParameters parameters,
            IPublicCancellationToken cancellationToken)
        {
            using (SystemTrace.Measure(nameof(CreateOrderViewModel) + " InitializeAsync"))
            {
                ThreadAssert.IsMain();

                // Set before base initialization, so the value from the parameters is in place
                // from the start.
                BackButtonType = parameters.BackButton;

                using (SystemTrace.Measure(nameof(CreateOrderViewModel) + " base.InitializeAsync"))
                {
                    await base.InitializeAsync(parameters, cancellationToken);
                }

                _isFromFullScreenChart = parameters.IsOpenedFromFullScreenChart;

                if (_isFromFullScreenChart)
                {
                    // Paired with NotifyScreenClosed in Dispose, which checks the same flag.
                    _openedFromFullScreenChartScreensService.NotifyScreenOpened(this);
                }

                using (SystemTrace.Measure(nameof(CreateOrderViewModel) + " InitializeContexts"))
                {
                    await InitializeContexts(parameters, cancellationToken);
                }

                using (SystemTrace.Measure(nameof(CreateOrderViewModel) + " InitializeTabs"))
                {
                    await InitializeTabs(parameters, cancellationToken);
                }

                // A cancelled initialization stops here. The contexts and tabs already exist, but
                // the status message view model, the chart symbol sync and the SymbolChanged
                // subscription are skipped.
                if (cancellationToken.IsCanceled)
                {
                    return;
                }

                // _symbolContext is set by InitializeContexts above, so NotNull holds on this
                // path.
                SymbolStatusMessageViewModel = _symbolStatusMessageForCreateOrderViewModelFactory.Invoke(_symbolContext.NotNull());
                RaisePropertyChanged(nameof(SymbolStatusMessageViewModel));

                // Only an explicitly requested symbol moves the tablet chart to the resolved
                // symbol. Without a symbol name the chart keeps its own.
                if (parameters.SymbolName != null && _symbolContextWatcher != null)
                {
                    _tabletFullScreenChartContext.ChangeSymbol(_symbolContextWatcher.Context.Value);
                }

                if (parameters.SymbolName != null)
                {
                    // The wait is bounded by the default 1000 ms timeout, so a slow entry price
                    // delays opening by at most about a second.
                    await WaitForEntryPriceToBeInitializedAsync(cancellationToken);
                }

                // Subscribed only after the initial symbol is settled, so the sync above does not
                // bounce back. It is removed in Dispose.
                _tabletFullScreenChartContext.SymbolChanged += OnGlobalContextSymbolChanged;

                // Optional prefill data is given every shared context except size and
                // after-place-order navigation.
                parameters.CreateOrderData?.SetDataInContexts(_symbolContext, _tradeSideContext, _entryPriceContext,
                    _orderExpiryContext, _commentContext, _stopLossContext, _lanmeTorContext, _stopLimitRangeContext);

                // A signal link is reported as invalid when it is flagged so, or when the resolved
                // symbol's name differs from the requested one. For example, a link that asks for
                // name X but resolves to a symbol named Y shows the error popup.
                if (parameters.IsInvalidSignalLink ||
                    (parameters.IsSignalLink && _symbolContext.Value.Name != parameters.SymbolName))
                {
                    _popupNotificationService.ShowNotification(
                        _singleStatePopupNotificationFactory.CreateError(MobileStrings.InvalidSignalLinkTitle,
                            MobileStrings.InvalidSignalLinkBody));
                }
            }
        }

        private void OnGlobalContextSymbolChanged() => UpdateSymbolFromGlobalContext();

        /// <summary>
        /// The starting symbol is the parameters' name first, then the tablet chart's current
        /// symbol, and otherwise null, which is passed on as is to CreateForSomeSymbolAsync.
        /// </summary>
        private async Task InitializeContexts(CreateOrderViewModelParameters parameters,
            IPublicCancellationToken cancellationToken)
        {
            var initialSymbol = parameters.SymbolName;

            if (initialSymbol == null && _tabletFullScreenChartContext.Symbol != null)
            {
                initialSymbol = _tabletFullScreenChartContext.Symbol.Name;
            }

            _symbolContext = await _symbolContextFactoryWithoutLifetimeScope.CreateForSomeSymbolAsync(initialSymbol, cancellationToken);
            // The status source is built for the symbol resolved here; GetSelectedTabKind reads it
            // to decide whether the market is open.
            _symbolStatusValueSource = _symbolStatusValueSourceFactory.CreateValueSource(_symbolContext.Value);

            // We have to create _symbolContextWatcher in InitializeAsync (not in Start), because Thai broker doesn't use the CreateOrderViewModel,
            // so we don't have to show the loader until CreateOrderViewModel is fully initialized.
            // Once CreateOrderViewModel.Start is completed, CreateOrderView changes its styles for the current broker and it hides the "InitializationLoadingStyle", that's why we have to create _symbolContextWatcher already in InitializeAsync
            _symbolContextWatcher = _symbolContextWatcherFactory.Create(_symbolContext);
            // Both handlers are removed in Dispose before the watcher is disposed.
            _symbolContextWatcher.ItemNotFound += OnSymbolNotFound;
            _symbolContextWatcher.Context.ValueChanged += OnSymbolChanged;

            var symbol = _symbolContext.Value;
            // The symbol's default order size is used only when parameters.Size equals
            // default(Size), so an unset Size falls back to it.
            var defaultSize = _symbolDefaultSizeService.GetDefaultSize(symbol, DefaultOrderSizeGroup.Order);
            _sizeContext = _contextFactory.CreateSizeContext(
                parameters.Size != default
                    ? parameters.Size
                    : defaultSize, DefaultOrderSizeGroup.Order);

            // Ties size persistence to this size context and symbol context. The service is
            // disposed in Dispose.
            _sizePersistenceService = _sizePersistenceServiceFactory.Create(_sizeContext, _symbolContext);

            _tradeSideContext = _contextFactory.CreateTradeSideContext(parameters.TradeSide);
            _commentContext = _contextFactory.CreateCommentContext(string.Empty);
            // EntryPrice wraps the nullable parameter, so a call with no entry price still gets a
            // context.
            _entryPriceContext = _contextFactory.CreateEntryPriceContext(new EntryPrice(parameters.EntryPrice));

            _orderExpiryContext = _contextFactory.CreateOrderExpiryContext();
            _stopLossContext = _contextFactory.CreateStopLossContext();
            _lanmeTorContext = _contextFactory.CreateLanmeTorContext();
            _stopLimitRangeContext = _contextFactory.CreateStopLimitRangeContext();
            // This context carries the caller's navigation action, TaskCompletionSource and this
            // screen's close service into the tabs through CreateOrderContext.
            _afterPlaceOrderNavigationActionContext = _contextFactory.CreateAfterPlaceOrderNavigationActionContext();
            _afterPlaceOrderNavigationActionContext.Action = parameters.AfterPlaceOrderNavigationAction;
            _afterPlaceOrderNavigationActionContext.TaskCompletionSource = parameters.TaskCompletionSource;
            _afterPlaceOrderNavigationActionContext.CloseScreenService = _closeScreenService;

            _taskCompletionSource = parameters.TaskCompletionSource;
        }

        /// <summary>
        /// Keeps the tablet chart on the symbol chosen in this screen. The null check covers events
        /// that arrive after the watcher is gone.
        /// </summary>
        private void OnSymbolChanged()
        {
            if (_symbolContextWatcher != null)
            {
                _tabletFullScreenChartContext.ChangeSymbol(_symbolContextWatcher.Context.Value);
            }
        }

        /// <summary>
        /// Closes and disposes the screen when the watched symbol can no longer be found.
        /// </summary>
        private void OnSymbolNotFound() => _mvxNavigationService.TryDisposeAndClose(this);

        /// <summary>
        /// A requested Market tab becomes Limit only when the status source exists and reports the
        /// market closed. A missing source makes the comparison false. For example, Market with
        /// IsMarketOpen false gives Limit, and Market with IsMarketOpen true stays Market.
        /// </summary>
        private CreateOrderTabKind GetSelectedTabKind(CreateOrderTabKind desiredTabKind)
        {
            if (desiredTabKind == CreateOrderTabKind.Market && _symbolStatusValueSource?.Value.IsMarketOpen == false)
            {
                return CreateOrderTabKind.Limit;
            }

            return desiredTabKind;
        }

        private async Task InitializeTabs(CreateOrderViewModelParameters parameters,
            IPublicCancellationToken cancellationToken)
        {
            // Signal links keep the requested tab even when the market is closed.
            var tabKind = parameters.IsSignalLink
                ? parameters.DesiredTabKind
                : GetSelectedTabKind(parameters.DesiredTabKind);

            SetSelectedTab(tabKind);

            // One CreateOrderContext is shared by every tab, so switching tabs keeps the size,
            // side, prices and other values.
            var context = new CreateOrderContext(_tradeSideContext, _symbolContext, _sizeContext, _commentContext,
                _entryPriceContext, _orderExpiryContext, _stopLossContext, _lanmeTorContext, _stopLimitRangeContext,
                parameters.IsSignalLink, _afterPlaceOrderNavigationActionContext);

            _createOrderTabCollection = _createOrderTabCollectionFactory(context);
            _tabViewModels = _createOrderTabCollection.AvailableTabs;

            AddTabs(_tabViewModels);

            ((ICreateOrderTabViewModel)SelectedTabViewModel).Initialize();
            // Only the selected tab was initialized synchronously above. The rest follow in a
            // separate dispatcher job.
            await InitBackgroundTabsWithLowPriority(cancellationToken);
        }

        /// <summary>
        /// Queues one main-thread dispatcher job that initializes every tab except the selected
        /// one. The awaited TaskCompletionSource is set only after the loop, so the method returns
        /// once each background tab's Initialize has run.
        /// </summary>
        private async Task InitBackgroundTabsWithLowPriority(IPublicCancellationToken cancellationToken)
        {
            var taskCompletionSource = new TaskCompletionSource<object>();

            // Low priority is needed to reduce initialization time for fast scrolling at first show
            await _mainThreadDispatcher.ExecuteAsync(() =>
            {
                // NotNull relies on InitializeTabs having assigned _tabViewModels before this job
                // runs.
                foreach (var createOrderTabViewModel in _tabViewModels.NotNull().Cast<ICreateOrderTabViewModel>()
                             .Where(vm => vm != SelectedTabViewModel))
                {
                    createOrderTabViewModel.Initialize();
                }

                taskCompletionSource.SetResult(null);
            }, nameof(CreateOrderViewModel) + ".InitBackgroundTabsWithLowPriority", cancellationToken: cancellationToken);

            await taskCompletionSource.Task;
        }

        /// <summary>
        /// Builds a token that fires on the caller's cancellation or after timeoutInMilliseconds,
        /// then waits until the entry price reports ready. The token and wrapper are stored in
        /// fields so Dispose can release them even if the screen closes mid-wait.
        /// </summary>
        private async Task WaitForEntryPriceToBeInitializedAsync(IPublicCancellationToken cancellationToken,
            int timeoutInMilliseconds = 1000)
        {
            _timeoutToken = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken.SystemThreadingToken);
            _timeoutToken.CancelAfter(timeoutInMilliseconds);
                
            _entryStatusAwaitingWrapper = new EntryPriceReadyStatusProviderWrapper(_entryPriceContext);
            await ReadyStatusAsyncAwaiter.ReadyAsync(_timeoutToken.Token, _entryStatusAwaitingWrapper)
                .HandleCancellation();
        }

        /// <summary>
        /// On smartphones, a screen opened from the full-screen chart shows Back on the Market tab
        /// and Close on every other tab. In all other cases the back button keeps the value from
        /// the parameters.
        /// </summary>
        protected override void OnSelectedTabViewModelChanged()
        {
            base.OnSelectedTabViewModelChanged();

            if (_isFromFullScreenChart && _deviceInfoProvider.AppMode == AppMode.Smartphone)
            {
                BackButtonType = SelectedTabViewModel is INewMarketOrderTabViewModelBase
                    ? BackButtonType.Back
                    : BackButtonType.Close;
            }
        }

        /// <summary>
        /// The watcher's handlers are detached before the watcher and symbol context are disposed,
        /// and the chart subscription is removed, so later events no longer reach this instance.
        /// </summary>
        public override void Dispose()
        {
            if (_timeoutToken != null)
            {
                _timeoutToken.CancelAndDispose();
            }

            _entryStatusAwaitingWrapper?.Dispose();

            if (_isFromFullScreenChart)
            {
                _openedFromFullScreenChartScreensService.NotifyScreenClosed(this);
            }

            if (_symbolContextWatcher != null)
            {
                _symbolContextWatcher.ItemNotFound -= OnSymbolNotFound;
                _symbolContextWatcher.Context.ValueChanged -= OnSymbolChanged;
                _symbolContextWatcher.Dispose();
            }

            _symbolContext?.Dispose();
            _tabletFullScreenChartContext.SymbolChanged -= OnGlobalContextSymbolChanged;
            _highlightedItemsState.Dispose();

            // If the caller is still awaiting, completes its task with false, the selected tab
            // kind and a snapshot of every context value.
            if (_taskCompletionSource is { Task.IsCompleted: false })
            {
                _taskCompletionSource.SetResult(
                    new CreateOrderResult(
                        false,
                        ((INewOrderTabViewModel)SelectedTabViewModel).TabKind,
                        _symbolContext.Value.Id,
                        _sizeContext.Value,
                        _tradeSideContext.Value,
                        _entryPriceContext.Value,
                        _entryPriceContext.OrderTriggerMethod,
                        _orderExpiryContext.IsEnabled,
                        _orderExpiryContext.ExpiryDateTime,
                        _commentContext.Value,
                        _stopLossContext.IsEnabled,
                        _stopLossContext.PipsValue,
                        _stopLossContext.IsTrailing,
                        _stopLossContext.TriggerMethod,
                        _stopLossContext.IsGuaranteed,
                        _lanmeTorContext.IsEnabled,
                        _lanmeTorContext.PipsValue,
                        _stopLimitRangeContext.Value));
            }

            // These members are created during initialization and may still be null, hence the
            // conditional disposal.
            SymbolStatusMessageViewModel?.Dispose();
            _createOrderTabCollection?.Dispose();
            _symbolStatusValueSource?.Dispose();
            _sizePersistenceService?.Dispose();
            // We need to dispose it _backButtonType as the last Dispose, because BackButtonType property might be used in PageContainerPresenter in this case
            _backButtonType.Dispose();

            base.Dispose();
        }
    }
}
