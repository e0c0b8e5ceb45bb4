/*
 * Narrows the shared price-alert list to one symbol. The constructor builds a repository filter
 * that keeps only alerts whose SymbolName equals the given symbolName, and a new-alert parameters
 * factory made from the same name. It passes both, with every other dependency, to
 * PriceAlertsListViewModelBase. The class declares no members of its own, so whatever the list
 * shows and does comes from the base.
 */
using System;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.User;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.ParametersFactory;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts
{
  public sealed class
    ChartPriceAlertsListViewModel : PriceAlertsListViewModelBase
  {
    /// <summary>
    /// Both the filter lambda and the parameters factory capture symbolName once, so an instance
    /// serves that single symbol for its whole life.
    /// </summary>
    public ChartPriceAlertsListViewModel(string symbolName, ICIdPriceAlertsRepository
        alertsRepository, IDialogService dialogService,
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
      new RepositoryItemsRelayFilter<IPriceAlert>(alert => alert.SymbolName == symbolName),
      new NewAlertViewModelParametersFromSymbolNameFactory(symbolName), alertsRepository,
      dialogService,
      priceAlertViewModelFactory, loadingStatusViewModelFactory, viewModelCollectionFactory,
      filteredRepositoryItemsCollectionFactory, navigationService,
      mobileRelayCommandFactory, analyticService, symbolPriceAlertsTabViewModelToolbarItemsProviderFactory,
      priceAlertService, currentAccountIsSharedWithMeValueSourceFactory)
    {
    }
  }
}
