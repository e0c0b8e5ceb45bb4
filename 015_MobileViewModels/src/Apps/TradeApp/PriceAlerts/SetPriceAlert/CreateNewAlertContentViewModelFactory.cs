/*
 * Builds content view models for the create-alert screen by joining per-call inputs with services
 * captured once in the constructor. The caller passes what differs per screen: the tab flag, the
 * symbol context, the validator, the navigation source, the close-screen service and the price
 * context. The factory adds everything else and hands it all to the CreateNewAlertContentViewModel
 * constructor. Every content view model it creates therefore shares the same service instances and
 * the same memento object. The symbol selector, the price alert prototype and the shared-account
 * value source are passed on as delegates rather than built here.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Analytic;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Context;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.SymbolSelector;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.ValueSources;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert
{
    
    /// <summary>
    /// Exported as a singleton, so whatever the constructor captures is shared by every Create
    /// call.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ICreateNewAlertContentViewModelFactory))]
    public sealed class CreateNewAlertContentViewModelFactory : ICreateNewAlertContentViewModelFactory
    {
        private readonly IAnalyticService _analyticService;
        /// <summary>
        /// Settings object whose ShowPopup flag starts as true. The same instance reaches every
        /// content view model this factory creates.
        /// </summary>
        private readonly CreateNewPriceAlertMemento _createNewPriceAlertMemento;
        private readonly Func<ICurrentAccountIsSharedWithMeValueSource> _currentAccountIsSharedWithMeValueSourceFactory;
        private readonly IDialogService _dialogService;
        private readonly IHighlightedChartPriceScrollableItemsRepository _highlightedChartPriceScrollableItemsRepository;
        private readonly INavigationCommandFactory _navigationCommandFactory;
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Builds a price alert prototype from a price context and a symbol context; it is passed
        /// through unbuilt.
        /// </summary>
        private readonly Func<IPriceAlertPriceContext, ISymbolContext, IPriceAlertPrototype> _priceAlertPrototypeFactory;
        private readonly IPriceAlertService _priceAlertService;
        private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
        /// <summary>
        /// Builds a symbol selector with quotes for a symbol context; it is also passed through
        /// unbuilt.
        /// </summary>
        private readonly Func<ISymbolContext, ISymbolSelectorViewModelWithQuotes> _symbolSelectorViewModelWithQuotesFactory;
        private readonly ITabletFullScreenChartContext _tabletFullScreenChartContext;
        private readonly IValidationAdapterFactory _validationAdapterFactory;

        /// <summary>
        /// Only stores its arguments, with no null checks.
        /// </summary>
        public CreateNewAlertContentViewModelFactory(
            Func<ISymbolContext, ISymbolSelectorViewModelWithQuotes> symbolSelectorViewModelWithQuotesFactory,
            IPriceAlertService priceAlertService,
            CreateNewPriceAlertMemento createNewPriceAlertMemento,
            INavigationCommandFactory navigationCommandFactory,
            IDialogService dialogService,
            INavigationService navigationService,
            IAnalyticService analyticService,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            ITabletFullScreenChartContext tabletFullScreenChartContext,
            IHighlightedChartPriceScrollableItemsRepository highlightedChartPriceScrollableItemsRepository,
            Func<IPriceAlertPriceContext, ISymbolContext, IPriceAlertPrototype> priceAlertPrototypeFactory,
            Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory,
            IValidationAdapterFactory validationAdapterFactory)
        {
            _symbolSelectorViewModelWithQuotesFactory = symbolSelectorViewModelWithQuotesFactory;
            _priceAlertService = priceAlertService;
            _createNewPriceAlertMemento = createNewPriceAlertMemento;
            _navigationCommandFactory = navigationCommandFactory;
            _dialogService = dialogService;
            _navigationService = navigationService;
            _analyticService = analyticService;
            _privateCancellationTokenFactory = privateCancellationTokenFactory;
            _tabletFullScreenChartContext = tabletFullScreenChartContext;
            _highlightedChartPriceScrollableItemsRepository = highlightedChartPriceScrollableItemsRepository;
            _priceAlertPrototypeFactory = priceAlertPrototypeFactory;
            _currentAccountIsSharedWithMeValueSourceFactory = currentAccountIsSharedWithMeValueSourceFactory;
            _validationAdapterFactory = validationAdapterFactory;
        }

        #region Implementation for ICreateNewAlertContentViewModelFactory


        /// <summary>
        /// Returns a new content view model on each call and keeps no reference to it, so disposing
        /// it falls to the caller.
        /// </summary>
        public ICreateNewAlertContentViewModel Create(
            bool showPriceAlertsTabWhenAlertCreated, 
            ISymbolContext symbolContext,
            ICreateNewAlertContentViewModelValidator createNewAlertContentViewModelValidator,
            CreateNewAlertViewNavigationSource createNewAlertViewNavigationSource,
            ICloseScreenService closeScreenService,
            IPriceAlertPriceContext priceAlertPriceContext)
        {
            // Constructor arguments are positional, and their order differs from this method's
            // parameter order: for example, closeScreenService moves to second place. Match
            // positions with care when adding an argument.
            return new CreateNewAlertContentViewModel(
                showPriceAlertsTabWhenAlertCreated,
                closeScreenService,
                createNewAlertViewNavigationSource,
                _symbolSelectorViewModelWithQuotesFactory, 
                createNewAlertContentViewModelValidator, 
                _priceAlertService, 
                _createNewPriceAlertMemento, 
                symbolContext, 
                _navigationCommandFactory, 
                _dialogService, 
                _navigationService, 
                _analyticService,
                _privateCancellationTokenFactory,
                priceAlertPriceContext,
                _tabletFullScreenChartContext,
                _highlightedChartPriceScrollableItemsRepository,
                _priceAlertPrototypeFactory,
                _currentAccountIsSharedWithMeValueSourceFactory,
                _validationAdapterFactory);
        }

        #endregion
    }
}
