/*
 * Creates account selector view models on demand, so each caller can pick an account filter
 * without gathering the selector's many dependencies itself. All dependencies are injected once
 * and reused across calls. Only the filter differs from one call to the next.
 */
using System;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Async;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Connection;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Accounts.Selector;

#region Factory

/// <summary>
/// Exported as a singleton, so every caller shares this factory and the dependencies it holds.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ILinkedAccountsSelectorViewModelFactory))]
public class LinkedAccountsSelectorViewModelFactory : ILinkedAccountsSelectorViewModelFactory
{
  /// <summary>
  /// Each field matches a constructor parameter of LinkedAccountsSelectorViewModel and is handed
  /// over unchanged on every Create call.
  /// </summary>
  private readonly IAnalyticService                                   _analyticService;
  private readonly IBuildConfiguration                                _buildConfiguration;
  private readonly IConnectionManager                                 _connectionManager;
  private readonly IDefaultItemCollectionWrapperFactory               _defaultItemCollectionWrapperFactory;
  private readonly Func<IDummyLinkedAccountViewModel>                 _dummyLinkedAccountsViewModelFactory;
  private readonly IFilteredRepositoryItemsCollectionFactory          _filteredRepositoryItemsCollectionFactory;
  private readonly ILastLoggedInUserInformationService                _lastLoggedInUserInformationService;
  private readonly ILinkedAccountViewModelComparer                    _linkedAccountViewModelComparer;
  private readonly Func<ICIdTraderAccount, ILinkedAccountViewModel>   _linkedAccountViewModelFactory;
  private readonly IMainMenuVisibilityService                         _mainMenuVisibilityService;
  private readonly IPickerNavigationCommandFactory                    _pickerNavigationCommandFactory;
  private readonly ISingularAsyncOperationFactory                     _singularAsyncOperationFactory;
  private readonly Func<IViewModelCollection<ITradingAccountItemViewModel>, ITradingAccountsGroupedViewModelCollection> _tradingAccountsGroupedViewModelCollectionFactory;
  private readonly IViewModelCollectionFactory                        _viewModelCollectionFactory;
  private readonly IVisibleEnabledLinkedAccountRepository             _visibleEnabledLinkedAccountRepository;

  /// <summary>
  /// Stores the dependencies only; no selector is built until Create is called.
  /// </summary>
  public LinkedAccountsSelectorViewModelFactory(
    IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
    IVisibleEnabledLinkedAccountRepository visibleEnabledLinkedAccountRepository,
    ILastLoggedInUserInformationService lastLoggedInUserInformationService,
    IConnectionManager connectionManager,
    IMainMenuVisibilityService mainMenuVisibilityService,
    IViewModelCollectionFactory viewModelCollectionFactory,
    Func<IDummyLinkedAccountViewModel> dummyLinkedAccountsViewModelFactory,
    Func<ICIdTraderAccount, ILinkedAccountViewModel> linkedAccountViewModelFactory,
    IDefaultItemCollectionWrapperFactory defaultItemCollectionWrapperFactory,
    IAnalyticService analyticService,
    IPickerNavigationCommandFactory pickerNavigationCommandFactory,
    Func<IViewModelCollection<ITradingAccountItemViewModel>, ITradingAccountsGroupedViewModelCollection> tradingAccountsGroupedViewModelCollectionFactory,
    ILinkedAccountViewModelComparer linkedAccountViewModelComparer,
    ISingularAsyncOperationFactory singularAsyncOperationFactory,
    IBuildConfiguration buildConfiguration)
  {
    _filteredRepositoryItemsCollectionFactory = filteredRepositoryItemsCollectionFactory;
    _visibleEnabledLinkedAccountRepository = visibleEnabledLinkedAccountRepository;
    _lastLoggedInUserInformationService = lastLoggedInUserInformationService;
    _connectionManager = connectionManager;
    _mainMenuVisibilityService = mainMenuVisibilityService;
    _viewModelCollectionFactory = viewModelCollectionFactory;
    _dummyLinkedAccountsViewModelFactory = dummyLinkedAccountsViewModelFactory;
    _linkedAccountViewModelFactory = linkedAccountViewModelFactory;
    _defaultItemCollectionWrapperFactory = defaultItemCollectionWrapperFactory;
    _analyticService = analyticService;
    _pickerNavigationCommandFactory = pickerNavigationCommandFactory;
    _tradingAccountsGroupedViewModelCollectionFactory = tradingAccountsGroupedViewModelCollectionFactory;
    _linkedAccountViewModelComparer = linkedAccountViewModelComparer;
    _singularAsyncOperationFactory = singularAsyncOperationFactory;
    _buildConfiguration = buildConfiguration;
  }

  /// <summary>
  /// Returns a new selector on each call; callers do not share one, and each selector's Dispose is
  /// left to the caller. Without an argument, the AllAccounts filter is used.
  /// </summary>
  public ILinkedAccountsSelectorViewModel Create(AccountSelectorFilterType filterType = AccountSelectorFilterType.AllAccounts)
  {
    // Turns the filter type into the repository filter that decides which linked accounts the
    // selector lists.
    var accountRepositoryItemsFilter = filterType.ToRepositoryItemsFilter();
    
    // Arguments follow the selector constructor's order; the filter comes first and the build
    // configuration last.
    return new LinkedAccountsSelectorViewModel(
      accountRepositoryItemsFilter,
      _filteredRepositoryItemsCollectionFactory,
      _visibleEnabledLinkedAccountRepository,
      _lastLoggedInUserInformationService,
      _connectionManager,
      _mainMenuVisibilityService,
      _viewModelCollectionFactory,
      _dummyLinkedAccountsViewModelFactory,
      _linkedAccountViewModelFactory,
      _defaultItemCollectionWrapperFactory,
      _analyticService,
      _pickerNavigationCommandFactory,
      _tradingAccountsGroupedViewModelCollectionFactory,
      _linkedAccountViewModelComparer,
      _singularAsyncOperationFactory,
      _buildConfiguration);
  }
}

#endregion
