/*
 * Lists the price alerts whose symbol name equals the name of the current symbol in the given
 * context. The base class gets a filter that reads the context's symbol each time it runs, plus a
 * parameter factory built on the same context. When the context changes, this class refreshes the
 * filtered collection, so the base reruns the filter against the new symbol.
 */
using System;
using Mobile.Domain.Analytic;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Context;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.ParametersFactory;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts
{
    /// <summary>
    /// Price alert list of the symbol of a symbol context. Unlike ChartPriceAlertsListViewModel,
    /// which keeps one fixed name, the filter and the new-alert parameters follow the context, so
    /// a symbol change refilters the list.
    /// </summary>
    public sealed class SymbolPriceAlertsListViewModel : PriceAlertsListViewModelBase
    {
        private readonly ISymbolContext _symbolContext;

        /// <summary>
        /// The filter lambda captures the context itself, not a name. Each evaluation therefore
        /// uses whatever symbol the context holds at that moment.
        /// </summary>
        public SymbolPriceAlertsListViewModel(ISymbolContext symbolContext,
            ICIdPriceAlertsRepository alertsRepository,
            IDialogService dialogService,
            Func<IPriceAlert, IPriceAlertViewModel> priceAlertViewModelFactory,
            Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
            IViewModelCollectionFactory viewModelCollectionFactory,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
            INavigationService navigationService,
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            IAnalyticService analyticService,
            Func<ISymbolPriceAlertsTabViewModelToolbarItemsProvider> symbolPriceAlertsTabViewModelToolbarItemsProviderFactory,
            IPriceAlertService priceAlertService,
            Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory) : base(
            new RepositoryItemsRelayFilter<IPriceAlert>(alert => alert.SymbolName == symbolContext.Value.Name),
            new NewAlertViewModelParametersFromSymbolContextFactory(symbolContext), alertsRepository,
            dialogService,
            priceAlertViewModelFactory, loadingStatusViewModelFactory, viewModelCollectionFactory,
            filteredRepositoryItemsCollectionFactory, navigationService,
            mobileRelayCommandFactory, analyticService, symbolPriceAlertsTabViewModelToolbarItemsProviderFactory,
            priceAlertService, currentAccountIsSharedWithMeValueSourceFactory)
        {
            _symbolContext = symbolContext;
            _symbolContext.ValueChanged += OnSymbolContextValueChanged;
        }

        private void OnSymbolContextValueChanged()
        {
            // Without this refresh, the collection would keep the alerts that matched the previous
            // symbol until some other change rebuilt it.
            FilteredPriceAlertSubscriptions.Refresh();
        }

        public override void Dispose()
        {
            // Unsubscribes before the base disposes the collection that this handler refreshes.
            _symbolContext.ValueChanged -= OnSymbolContextValueChanged;
            base.Dispose();
        }
    }
}
