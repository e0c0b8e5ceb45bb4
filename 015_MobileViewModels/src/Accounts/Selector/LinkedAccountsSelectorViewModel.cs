/*
 * Builds the account picker and tracks which linked account is current. Accounts from the
 * visible-enabled repository pass through a filter and become sorted LinkedAccountViewModels. They
 * are grouped when the build configuration enables grouping, then wrapped with a dummy default
 * item and exposed as a UI-thread collection. CurrentAccount follows the last logged-in login.
 * When the user picks a real account, a singular async operation logs into it, and the selection
 * reverts if that login fails.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading.SafeFields;
using Mobile.LocalizedStrings;
using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Accounts.Selector;

using TestTools = Core.Tools.Application.Instrumentation.TestTools;

public sealed class LinkedAccountsSelectorViewModel : Base.ViewModel, ILinkedAccountsSelectorViewModel
{
  /// <summary>
  /// Wraps the sorted or grouped view models with the dummy as default item; this is the source for
  /// the picker and for current-account lookup.
  /// </summary>
  private readonly IDefaultItemCollectionWrapper<ITradingAccountGroupedViewModel> _accounts;
  private readonly IAnalyticService                                               _analyticService;
  private readonly IBuildConfiguration _buildConfiguration;
  private readonly IConnectionManager                                             _connectionManager;
  private readonly IThreadSafeField<ILinkedAccountViewModel>                      _currentAccountField;
  /// <summary>
  /// Placeholder returned as current account when no item matches the last logged-in login.
  /// </summary>
  private readonly ILinkedAccountViewModel                                        _dummyLinkedAccountViewModel;
  private readonly IFilteredRepositoryItemsCollection<ICIdTraderAccount>          _filteredAccounts;
  private readonly ILastLoggedInUserInformationService                            _lastLoggedInUserInformationService;
  private readonly ISingularAsyncOperation                                        _loginToAccountOperation;
  private readonly IMainMenuVisibilityService                                     _mainMenuVisibilityService;
  private readonly ISortedViewModelCollection<ILinkedAccountViewModel>            _sortedViewModels;
  private string                                                                  _currentBrokerTitle;

  private static readonly Core.Tools.Application.Instrumentation.Log.ILogger _logger = Core.Tools.Application.Instrumentation.Log.LoggerFactory.GetClassLogger("LinkedAccountsSelectorViewModel");

  public LinkedAccountsSelectorViewModel(
    IRepositoryItemsFilter<ICIdTraderAccount> accountRepositoryItemsFilter,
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
    _lastLoggedInUserInformationService = lastLoggedInUserInformationService;
    _mainMenuVisibilityService = mainMenuVisibilityService;
    _analyticService = analyticService;
    _buildConfiguration = buildConfiguration;
    _connectionManager = connectionManager;
    _dummyLinkedAccountViewModel = dummyLinkedAccountsViewModelFactory();
    _filteredAccounts = filteredRepositoryItemsCollectionFactory.Create<ICIdTraderAccount>(visibleEnabledLinkedAccountRepository.Accounts, accountRepositoryItemsFilter);
    // Each filtered account gets a view model from the injected factory; the comparer orders them,
    // and the Title property name is passed along.
    _sortedViewModels = viewModelCollectionFactory.CreateSorted<ICIdTraderAccount, ILinkedAccountViewModel>(
      _filteredAccounts,
      linkedAccountViewModelFactory.Invoke,
      linkedAccountViewModelComparer,
      nameof(ILinkedAccountViewModel.Title));

    // With grouping enabled the sorted items go through the grouped-collection factory; otherwise
    // the sorted collection is used directly.
    _accounts = defaultItemCollectionWrapperFactory.Create<ITradingAccountGroupedViewModel>(AccountsGroupingIsEnabled ? tradingAccountsGroupedViewModelCollectionFactory(_sortedViewModels) : _sortedViewModels, _dummyLinkedAccountViewModel);
    Accounts = _accounts.AsUIThreadCollection();
    // Must come after _accounts is built, because GetCurrentAccount searches it;
    // OnCurrentAccountChanged is passed as the change callback.
    _currentAccountField = ThreadSafeFields.CreateMutable(this, GetCurrentAccount(), OnCurrentAccountChanged);
    // LoginToAccount runs through a singular async operation under this class's name.
    _loginToAccountOperation = singularAsyncOperationFactory.Create(nameof(LinkedAccountsSelectorViewModel), LoginToAccount);

    // The picker is titled AccountNumber, lists _accounts, marks CurrentAccount, and casts the
    // picked item back to ILinkedAccountViewModel.
    SelectAccountCommand = pickerNavigationCommandFactory.Create<ITradingAccountGroupedViewModel>(
      result => CurrentAccount = (ILinkedAccountViewModel)result,
      () => MobileStrings.AccountNumber,
      () => _accounts,
      () => CurrentAccount);

    // Cached so SortViewModelsIfNeeded can tell a real broker-title change from other updates.
    _currentBrokerTitle = _lastLoggedInUserInformationService.BrokerTitle;
    _lastLoggedInUserInformationService.LoginChanged += UpdateCurrentAccount;
    _lastLoggedInUserInformationService.Updated += SortViewModelsIfNeeded;
    _accounts.Changed += UpdateCurrentAccount;
    // Syncs the current account once after the handlers are attached.
    UpdateCurrentAccount();
    _logger.Info("Build configuration: IsSharedWithMeAccountsAreVisible={0} IsSharedAccessEnabled={1}", _buildConfiguration.IsSharedWithMeAccountsAreVisible, _buildConfiguration.IsSharedAccessEnabled);
  }
  
  /// <summary>
  /// Grouping needs both flags; for example, shared-access enabled with shared-with-me accounts
  /// hidden gives a flat list.
  /// </summary>
  private bool AccountsGroupingIsEnabled => _buildConfiguration.IsSharedWithMeAccountsAreVisible && _buildConfiguration.IsSharedAccessEnabled;

  public UIThreadCollection<ITradingAccountGroupedViewModel> Accounts { get; }

  public ILinkedAccountViewModel CurrentAccount
  {
    get => _currentAccountField.Get();
    set => _currentAccountField.Set(value);
  }

  public IMobileCommand SelectAccountCommand { get; }

  /// <summary>
  /// Re-sorts only when BrokerTitle differs from the cached value; an update that leaves it the
  /// same does nothing.
  /// </summary>
  private void SortViewModelsIfNeeded()
  {
    if (_currentBrokerTitle == _lastLoggedInUserInformationService.BrokerTitle)
    {
      return;
    }

    _currentBrokerTitle = _lastLoggedInUserInformationService.BrokerTitle;
    _sortedViewModels.Sort();
  }

  private void OnCurrentAccountChanged(ILinkedAccountViewModel accountViewModel)
  {
    // A null view model, or one whose Account is null, starts no login.
    if (accountViewModel?.Account is not { } account)
    {
      return;
    }

    _loginToAccountOperation.Start(account);
  }

  private async Task LoginToAccount(object value, IPublicCancellationToken cancellationToken)
  {
    // The operation passes its argument as object; anything other than an account is ignored.
    if(value is not ICIdTraderAccount account)
      return;

    if (TestTools.AreEnabled)
    {
      _logger.Info($"Login to account: {account.TraderLogin} {account.GetHashCode()}");
      _logger.Info($"Current account: {CurrentAccount?.Account?.TraderLogin} {CurrentAccount?.Account?.GetHashCode()}");
    }

    // Skips the login when login, environment and plant id all match the last logged-in user; a
    // difference in any one of them proceeds.
    if (account.TraderLogin == _lastLoggedInUserInformationService.Login && account.Environment == _lastLoggedInUserInformationService.Environment && account.PlantId == _lastLoggedInUserInformationService.PlantId)
      return;

    _logger.Info($"LoginToAccount with CtId");
    // The main menu is closed before the connection attempt starts.
    _mainMenuVisibilityService.IsOpened = false;
    var result = await _connectionManager.LoginToServerWithExistingAccount(account);

    if (result.Succeed)
    {
      _analyticService.Track(new MobileAccountSwitchedAnalyticEvent(account.TraderId, account.Environment));
    }
    else
    {
      // On failure the selection goes back to the item matching the last logged-in login, or the
      // dummy.
      var currentAccount = GetCurrentAccount();
      _currentAccountField.Set(currentAccount, nameof(CurrentAccount));
    }
  }
  
  private ILinkedAccountViewModel GetCurrentAccount()
  {
    if (TestTools.AreEnabled)
    {
      _logger.Info($"Selecting {_lastLoggedInUserInformationService.Login}");
    }
    
    // Matches by TraderLogin only and takes the first hit; items that are not
    // ILinkedAccountViewModel never match.
    var account = _accounts.FirstOrDefault(x => (x as ILinkedAccountViewModel)?.Account?.TraderLogin == _lastLoggedInUserInformationService.Login) as ILinkedAccountViewModel;
    if (TestTools.AreEnabled)
    {
      if (account != null)
      {
        _logger.Info($"Found {account.Account?.TraderLogin}");
      }
      else
      {
        _logger.Info("Not found, will use dummy");
      }
    }
    return account ?? _dummyLinkedAccountViewModel;
  }

  private void UpdateCurrentAccount()
  {
    // Runs on login changes and on any change to the account collection.
    _currentAccountField.Set(GetCurrentAccount(), nameof(CurrentAccount));
  }

  public override void Dispose()
  {
    // Handlers are removed before the collections and the operation they touch are disposed.
    _lastLoggedInUserInformationService.LoginChanged -= UpdateCurrentAccount;
    _lastLoggedInUserInformationService.Updated -= SortViewModelsIfNeeded;
    _accounts.Changed -= UpdateCurrentAccount;
    Accounts.Dispose();
    SelectAccountCommand.Dispose();
    _loginToAccountOperation.Dispose();
    _currentAccountField.Dispose();
    _filteredAccounts.Dispose();
    _dummyLinkedAccountViewModel.Dispose();
    
    // The sorted collection is disposed here only when grouping is enabled.
    if(AccountsGroupingIsEnabled)
      _sortedViewModels.Dispose();
    
    base.Dispose();
  }
}
