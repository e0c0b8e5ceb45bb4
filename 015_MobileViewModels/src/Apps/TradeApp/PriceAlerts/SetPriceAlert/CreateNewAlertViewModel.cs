/*
 * Page view model for creating a price alert. InitializeAsync resolves a symbol from the
 * parameters or the tablet chart, creates the validator and content view model for it, and applies
 * preset values. It then registers the content for validation and publishes a single share toolbar
 * item. While the symbol repository is not ready, the page reports loading, updated through a
 * readiness listener registered in the constructor. After initialization, two handlers keep the
 * page's symbol and the tablet full-screen chart's symbol in step, one for each direction. Dispose
 * detaches the handlers and the listener and disposes what initialization created; its null checks
 * cover disposal before initialization has finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Context;
using Mobile.Domain.PopupNotifications;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Instrumentation.ContextWatcher;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.Symbols.Watcher;
using Mobile.ViewModels.Validation;
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert
{
    [Export(InstanceKind.PerDependency, typeof(ICreateNewAlertViewModel), typeof(CreateNewAlertViewModel))]
    public class CreateNewAlertViewModel : PageViewModel<CreateNewAlertViewModelParameters>, ICreateNewAlertViewModel, IIsReadyChangedListener, IScreenWithToolbar, INotifyToolbarItemsChanged
    {
        /// <summary>
        /// Cached event args, so every ContentViewModel assignment reuses one instance.
        /// </summary>
        private static readonly PropertyChangedEventArgs _contentViewModelPropertyChangeEventArgs = new(nameof(ContentViewModel));
        private readonly ICloseScreenServiceFactory _closeScreenServiceFactory;
        private readonly ICreateNewAlertContentViewModelFactory _createNewAlertContentViewModelFactory;
        private readonly Func<ISymbolContext, ICreateNewAlertContentViewModelValidator> _createNewAlertContentViewModelValidatorFactory;
        /// <summary>
        /// Holds the negation of the symbol repository's IsReady; it changes only when Refresh is
        /// called from OnIsReadyChanged.
        /// </summary>
        private readonly ICalculatedField<bool> _isLoading;
        private readonly IPopupNotificationService _popupNotificationService;
        private readonly Func<ICreateNewAlertContentViewModel, IShareAlertToolbarItemViewModel> _shareAlertToolbarItemViewModelFactory;
        private readonly ISingleStatePopupNotificationFactory _singleStatePopupNotificationFactory;
        private readonly Func<ISymbolContext, ISpotQuotesAutoSubscriberPerDependency> _spotQuotesAutoSubscriberPerDependencyFactory;
        private readonly ISymbolContextFactoryWithoutLifetimeScope _symbolContextFactoryWithoutLifetimeScope;
        private readonly ISymbolContextWatcherFactory _symbolContextWatcherFactory;
        private readonly ISymbolRepository _symbolRepository;
        private readonly ITabletFullScreenChartContext _tabletFullScreenChartContext;
        /// <summary>
        /// This field and the ones below are filled in InitializeAsync and stay null until then.
        /// The exception is the toolbar list, which starts empty so readers never get null.
        /// </summary>
        private ICreateNewAlertContentViewModel _contentViewModel;
        private IReadOnlyCollection<IToolbarItemViewModel> _toolbarItems = [];
        private IShareAlertToolbarItemViewModel _shareAlertToolbarItemViewModel;
        private ISpotQuotesAutoSubscriberPerDependency _spotQuoteAutoSubscriber;

        private IRepositoryContextWatcher<ISymbol> _symbolContextWatcher;
        private ICreateNewAlertContentViewModelValidator _validator;

        public CreateNewAlertViewModel(
            ICloseScreenServiceFactory closeScreenServiceFactory,
            ISymbolRepository symbolRepository,
            IMainThreadDispatcher mainThreadDispatcher,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            ITabletFullScreenChartContext tabletFullScreenChartContext,
            ICreateNewAlertContentViewModelFactory createNewAlertContentViewModelFactory,
            ISymbolContextFactoryWithoutLifetimeScope symbolContextFactoryWithoutLifetimeScope,
            ISymbolContextWatcherFactory symbolContextWatcherFactory,
            Func<ISymbolContext, ICreateNewAlertContentViewModelValidator> createNewAlertContentViewModelValidatorFactory,
            Func<ISymbolContext, ISpotQuotesAutoSubscriberPerDependency> spotQuotesAutoSubscriberPerDependencyFactory,
            IValidationAdapterFactory validationAdapterFactory,
            IPopupNotificationService popupNotificationService,
            ISingleStatePopupNotificationFactory singleStatePopupNotificationFactory,
            Func<ICreateNewAlertContentViewModel, IShareAlertToolbarItemViewModel> shareAlertToolbarItemViewModelFactory)
            : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
        {
            _closeScreenServiceFactory = closeScreenServiceFactory;
            _symbolRepository = symbolRepository;
            _tabletFullScreenChartContext = tabletFullScreenChartContext;
            _createNewAlertContentViewModelFactory = createNewAlertContentViewModelFactory;
            _symbolContextFactoryWithoutLifetimeScope = symbolContextFactoryWithoutLifetimeScope;
            _symbolContextWatcherFactory = symbolContextWatcherFactory;
            _createNewAlertContentViewModelValidatorFactory = createNewAlertContentViewModelValidatorFactory;
            _spotQuotesAutoSubscriberPerDependencyFactory = spotQuotesAutoSubscriberPerDependencyFactory;
            _popupNotificationService = popupNotificationService;
            _singleStatePopupNotificationFactory = singleStatePopupNotificationFactory;
            _shareAlertToolbarItemViewModelFactory = shareAlertToolbarItemViewModelFactory;
            _isLoading = CalculatedFields.CreateCalculatedField<bool>(this, nameof(IsLoading), () => !symbolRepository.IsReady);
            // Subscribes this page to readiness changes; the listener is removed in Dispose.
            _symbolRepository.IsReadyChangedEvent.AddListener(this, true);
        }

        public override string Title => MobileStrings.CreatePriceAlert;

        public override string AnalyticScreenId => "SetAlert";

        /// <summary>
        /// Assigned in InitializeAsync after the symbol context has been awaited, so a view bound
        /// earlier sees null until the change notification arrives.
        /// </summary>
        public ICreateNewAlertContentViewModel ContentViewModel
        {
            get => _contentViewModel;
            private set
            {
                _contentViewModel = value;
                RaisePropertyChanged(_contentViewModelPropertyChangeEventArgs);
            }
        }

        public bool IsLoading => _isLoading.Value;

        #region Implementation for IIsReadyChangedListener

        /// <summary>
        /// Recomputes IsLoading from the repository's current readiness.
        /// </summary>
        public void OnIsReadyChanged(IReadyStatusProvider sender)
        {
            _isLoading.Refresh();
        }

        #endregion

        #region Implementation for IScreenWithToolbar

        public event Action ToolbarItemsChanged;

        /// <summary>
        /// Each assignment raises ToolbarItemsChanged, even when the same collection is set again;
        /// it is assigned once, in InitializeAsync.
        /// </summary>
        public IReadOnlyCollection<IToolbarItemViewModel> ToolbarItems
        {
            get => _toolbarItems;
            private set
            {
                _toolbarItems = value;
                ToolbarItemsChanged.Raise();
            }
        }

        #endregion

        #region Override for ViewModelBase

        protected override async Task InitializeAsync(CreateNewAlertViewModelParameters parameters, IPublicCancellationToken cancellationToken)
        {
            // Base initialization runs first, and the close-screen service is then made for this
            // page before any symbol work.
            await base.InitializeAsync(parameters, cancellationToken);
            var closeScreenService = _closeScreenServiceFactory.CreateAndInitializeCloseScreenService(this);
            // An explicit parameter wins; otherwise the chart's current symbol name is used, and
            // if neither exists null is passed on.
            var symbolName = parameters.SymbolName ?? _tabletFullScreenChartContext.Symbol?.Name;
            var symbolContext = await _symbolContextFactoryWithoutLifetimeScope.CreateForSomeSymbolAsync(symbolName, cancellationToken);
            _symbolContextWatcher = _symbolContextWatcherFactory.Create(symbolContext);
            // The validator is built before the content view model because it is one of its
            // inputs. It is kept in a field so Dispose can release it.
            _validator = _createNewAlertContentViewModelValidatorFactory(symbolContext);
            // Each page gets its own new price context.
            ContentViewModel = _createNewAlertContentViewModelFactory.Create(parameters.ShowPriceAlertsTabWhenAlertCreated, symbolContext, _validator, parameters.NavigationSource, closeScreenService, new PriceAlertPriceContext());
            // Presets are assigned after construction, so they replace whatever the content view
            // model started with, and each is applied only when supplied. For example, parameters
            // carrying only SpotPrice = 1.25 set the price and leave the price type, condition and
            // comment untouched.
            if (parameters.SpotPriceType.HasValue)
            {
                ContentViewModel.SpotPriceType = parameters.SpotPriceType.Value;
            }
            
            if (parameters.ConditionType.HasValue)
            {
                ContentViewModel.ConditionType = parameters.ConditionType.Value;
            }
            
            if (parameters.SpotPrice.HasValue)
            {
                ContentViewModel.SpotPrice = parameters.SpotPrice.Value;
            }

            // An empty comment counts as absent, so it cannot clear a comment the content already
            // has.
            if (!parameters.Comment.IsNullOrEmpty())
            {
                ContentViewModel.Comment = parameters.Comment;
            }
            
            // The quote subscriber is kept only so it can be disposed with the page.
            _spotQuoteAutoSubscriber = _spotQuotesAutoSubscriberPerDependencyFactory(symbolContext);
            AddChildrenForValidation(ContentViewModel);

            // The share item's command checks the content's errors, so the item is created after
            // validation registration and is re-evaluated from OnErrorsChanged.
            _shareAlertToolbarItemViewModel = _shareAlertToolbarItemViewModelFactory(ContentViewModel);

            ToolbarItems = [_shareAlertToolbarItemViewModel];
            
            // The symbol sync handlers are attached last, once the watcher and the content exist.
            _symbolContextWatcher.Context.ValueChanged += OnSymbolChanged;
            _tabletFullScreenChartContext.SymbolChanged += OnGlobalContextSymbolChanged;
            
            // An invalid link does not stop initialization: the page is fully built and an error
            // popup is then shown.
            if (parameters.IsInvalidLink)
            {
                _popupNotificationService.ShowNotification(_singleStatePopupNotificationFactory.CreateError(MobileStrings.InvalidPALinkTitle,
                    MobileStrings.InvalidSignalLinkBody));
            }
        }

        /// <summary>
        /// The null check covers error changes raised before InitializeAsync has created the share
        /// item.
        /// </summary>
        protected override void OnErrorsChanged()
        {
            base.OnErrorsChanged();
            _shareAlertToolbarItemViewModel?.Refresh();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Page to chart: pushes the watched symbol into the tablet full-screen chart context.
        /// </summary>
        private void OnSymbolChanged()
        {
            if (_symbolContextWatcher != null)
            {
                _tabletFullScreenChartContext.ChangeSymbol(_symbolContextWatcher.Context.Value);
            }
        }

        /// <summary>
        /// Chart to page: a null chart symbol is ignored, so clearing the chart does not clear the
        /// page's symbol.
        /// </summary>
        private void OnGlobalContextSymbolChanged()
        {
            if (_symbolContextWatcher != null && _tabletFullScreenChartContext.Symbol != null)
            {
                _symbolContextWatcher.Context.Value = _tabletFullScreenChartContext.Symbol;
            }
        }

        #endregion
        
        #region Overrides of ViewModel

        /// <summary>
        /// The null checks allow disposal before InitializeAsync has set these fields. The chart
        /// handler is removed unconditionally, which has no effect if it was never added. The
        /// content view model and validator created in InitializeAsync are disposed here.
        /// </summary>
        public override void Dispose()
        {
            if (_symbolContextWatcher != null)
            {
                _symbolContextWatcher.Context.ValueChanged -= OnSymbolChanged;
            }
            _tabletFullScreenChartContext.SymbolChanged -= OnGlobalContextSymbolChanged;
            _spotQuoteAutoSubscriber?.Dispose();
            _symbolRepository.IsReadyChangedEvent.RemoveListener(this);
            ContentViewModel?.Dispose();
            _validator?.Dispose();
            _shareAlertToolbarItemViewModel?.Dispose();
            base.Dispose();
        }

        #endregion
    }
}
