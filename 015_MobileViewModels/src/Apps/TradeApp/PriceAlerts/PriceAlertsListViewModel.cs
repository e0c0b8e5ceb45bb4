/*
 * The price alert list for all symbols. The class chooses only the base class's first two
 * arguments: an AllItemsMatchFilter, so no alert of the repository is filtered out, and
 * NotSpecifiedSymbolCreateNewAlertViewModelParametersFactory, so a new alert starts without a
 * symbol. Every other dependency is forwarded unchanged, and the class has no members of its own,
 * so loading, display, commands and disposal all come from PriceAlertsListViewModelBase.
 */
using System;
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Apps.TradeApp.History;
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
    /// Price alert list of the main price alerts tab: every alert of the account, whatever its
    /// symbol. A new alert starts with no symbol chosen.
    /// </summary>
    [Export(InstanceKind.InstancePerDependency, typeof(IPriceAlertsListViewModel))]
    public sealed class PriceAlertsListViewModel : PriceAlertsListViewModelBase
    {
        /// <summary>
        /// Only the filter and the new-alert parameters factory differ from the other list
        /// variants. The rest is passed through in the base class's order.
        /// </summary>
        public PriceAlertsListViewModel(ICIdPriceAlertsRepository alertsRepository,
            IDialogService dialogService,
            Func<IPriceAlert, IPriceAlertViewModel> priceAlertViewModelFactory,
            Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
            IViewModelCollectionFactory viewModelCollectionFactory,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
            INavigationService navigationService,
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            IAnalyticService analyticService,
            Func<IPriceAlertsTabViewModelToolbarItemsProvider> priceAlertsTabViewModelToolbarItemsProviderFactory,
            IPriceAlertService priceAlertService,
            Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory) : base(
            new AllItemsMatchFilter<IPriceAlert>(),
            new NotSpecifiedSymbolCreateNewAlertViewModelParametersFactory(), alertsRepository,
            dialogService,
            priceAlertViewModelFactory, loadingStatusViewModelFactory, viewModelCollectionFactory,
            filteredRepositoryItemsCollectionFactory, navigationService,
            mobileRelayCommandFactory, analyticService, priceAlertsTabViewModelToolbarItemsProviderFactory,
            priceAlertService, currentAccountIsSharedWithMeValueSourceFactory)
        {
        }
    }
}
