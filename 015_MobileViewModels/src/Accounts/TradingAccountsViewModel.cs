/*
 * Builds the trading-accounts screen: it keeps the linked accounts in an order set by a comparer
 * and exposes them as a collection for the UI thread. TradingAccountsComparer ranks two accounts
 * by a chain of rules, and the first rule that tells them apart decides. TradingAccountsViewModel
 * feeds the repository's accounts through that comparer into a sorted collection, which is wrapped
 * in a grouped collection when both shared-access build flags are on. Changes to the current
 * account and account updates trigger a re-sort, because the comparer reads both. Dispose detaches
 * these handlers before disposing the collections.
 */
using System;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.User;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using StrongInject;

namespace Mobile.ViewModels.Accounts;

[Export(InstanceKind.SingleInstance, typeof(ITradingAccountsComparer))]
public class TradingAccountsComparer : ITradingAccountsComparer
{
    private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;

    public TradingAccountsComparer(ICurrentTraderAccountProvider currentTraderAccountProvider)
    {
        _currentTraderAccountProvider = currentTraderAccountProvider;
    }

    /// <summary>
    /// Rule order: the current user's account, then the current broker's accounts, then broker
    /// title, then visible before hidden, then non-free before free, then live before not live for
    /// non-free accounts, then named before unnamed, then login or name.
    /// </summary>
    public int Compare(ITradingAccountViewModel leftViewModel, ITradingAccountViewModel rightViewModel)
    {
        if (leftViewModel is null || rightViewModel is null)
        {
            throw new ArgumentNullException();
        }

        var leftAccount = leftViewModel.CIdTraderAccountInMainThread;
        var rightAccount = rightViewModel.CIdTraderAccountInMainThread;

        if (TryCompare(IsCurrentUser, leftAccount, rightAccount, out var compareResult))
        {
            return compareResult;
        }

        if (TryCompare(IsCurrentBroker, leftAccount, rightAccount, out compareResult))
        {
            return compareResult;
        }

        if (TryCompare(leftAccount.BrokerTitle, rightAccount.BrokerTitle, out compareResult))
        {
            return compareResult;
        }

        if (TryCompare(account => !account.IsHidden, leftAccount, rightAccount, out compareResult))
        {
            return compareResult;
        }

        if (TryCompare(account => !account.AccountLifetimeType.IsFree(), leftAccount, rightAccount, out compareResult))
        {
            return compareResult;
        }

        // The free/non-free rule above returned nothing, so both accounts share the same free
        // status and checking the left one alone is enough.
        if (!leftAccount.AccountLifetimeType.IsFree())
        {
            if (TryCompare(account => account.IsLive, leftAccount, rightAccount, out compareResult))
            {
                return compareResult;
            }
        }

        if (TryCompare(account => account.AccountName.HasChars(), leftAccount, rightAccount, out compareResult))
        {
            return compareResult;
        }

        // As above, reaching here means both names are empty or both are filled, so the left
        // account alone decides between comparing logins and comparing names.
        if (!leftAccount.AccountName.HasChars())
        {
            return leftAccount.TraderLogin.CompareTo(rightAccount.TraderLogin);
        }

        return string.Compare(leftAccount.AccountName, rightAccount.AccountName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Accounts that satisfy the predicate sort first. If left is true and right is false,
    /// false.CompareTo(true) gives -1, so left comes first. Equal results give 0, which returns
    /// false so the caller moves on to the next rule.
    /// </summary>
    private static bool TryCompare(
        Func<ICIdTraderAccount, bool> predicate,
        ICIdTraderAccount leftAccount,
        ICIdTraderAccount rightAccount,
            
        out int compareResult)
    {
        bool left = predicate(leftAccount);
        bool right = predicate(rightAccount);

        compareResult = right.CompareTo(left);

        return compareResult != default(int);
    }

    /// <summary>
    /// The result is the plain ascending order of the two values. A return of false means they tie
    /// and the next rule applies.
    /// </summary>
    private static bool TryCompare(IComparable left, IComparable right, out int compareResult)
    {
        compareResult = left.CompareTo(right);

        return compareResult != default(int);
    }

    /// <summary>
    /// If there is no current account, the null-conditional access gives a null login, so an
    /// account with a non-null login does not count as current.
    /// </summary>
    private bool IsCurrentUser(ICIdTraderAccount account) => _currentTraderAccountProvider.CurrentTraderAccount?.TraderLogin == account.TraderLogin;

    private bool IsCurrentBroker(ICIdTraderAccount account) => _currentTraderAccountProvider.CurrentTraderAccount?.BrokerTitle == account.BrokerTitle;
}

[Export(InstanceKind.Instance, typeof(TradingAccountsViewModel))]
public class TradingAccountsViewModel : ViewModel, INavigatableViewModel, ITitleProvider, IAnalyticIdProvider
{
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
    private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;
    private readonly ISortedViewModelCollection<ITradingAccountViewModel> _sortedViewModelCollection;

    public TradingAccountsViewModel(
        ILoginableLinkedAccountRepository loginableLinkedAccountRepository,
        ICurrentTraderAccountProvider currentTraderAccountProvider,
        IViewModelCollectionFactory viewModelCollectionFactory,
        Func<ICIdTraderAccount, ITradingAccountViewModel> tradingAccountViewModelFactory,
        ITradingAccountsComparer tradingAccountsComparer,
        Func<IViewModelCollection<ITradingAccountItemViewModel>, ITradingAccountsGroupedViewModelCollection> tradingAccountsGroupedViewModelCollectionFactory,
        IBuildConfiguration buildConfiguration)
    {
        _loginableLinkedAccountRepository = loginableLinkedAccountRepository;
        _currentTraderAccountProvider = currentTraderAccountProvider;
        _buildConfiguration = buildConfiguration;

        // The comparer reads the current account, so the list has to be re-sorted when that
        // account changes.
        _sortedViewModelCollection = viewModelCollectionFactory.CreateSorted(
            _loginableLinkedAccountRepository.Accounts,
            tradingAccountViewModelFactory,
            tradingAccountsComparer);

        // Grouping only wraps the sorted collection, so the account order inside it still comes
        // from the comparer.
        var viewModel = AccountsGroupingIsEnabled
            ? (IViewModelCollection<ITradingAccountGroupedViewModel>) tradingAccountsGroupedViewModelCollectionFactory(
                _sortedViewModelCollection)
            : _sortedViewModelCollection;
        Accounts = viewModel.AsUIThreadCollection();

        _currentTraderAccountProvider.CurrentTraderAccountChanged += OnCurrentTraderAccountChanged;
        _loginableLinkedAccountRepository.AccountUpdated += OnAccountUpdated;

        _logger.Info(
            "Build configuration: IsSharedWithMeAccountsAreVisible={0} IsSharedAccessEnabled={1}",
            _buildConfiguration.IsSharedWithMeAccountsAreVisible,
            _buildConfiguration.IsSharedAccessEnabled);
    }

    /// <summary>
    /// Re-sorts so the current user's account and broker move back to the top.
    /// </summary>
    private void OnCurrentTraderAccountChanged()
    {
        _sortedViewModelCollection.Sort(reset: false);
    }

    public IUIThreadCollection<ITradingAccountGroupedViewModel> Accounts { get; }

    /// <summary>
    /// This is re-read in Dispose, so it has to give the same answer there as it gave at
    /// construction. A null configuration also counts as no grouping.
    /// </summary>
    private bool AccountsGroupingIsEnabled =>
        _buildConfiguration is
        {
            IsSharedWithMeAccountsAreVisible: true,
            IsSharedAccessEnabled: true
        };

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(TradingAccountsViewModel));

    public string AnalyticScreenId => "TradingAccounts";

    public string Title => MobileStrings.ManageTradingAccountsMenu;

    /// <summary>
    /// Sorts before raising the event, so listeners see the updated order.
    /// </summary>
    private void OnAccountUpdated(ICIdTraderAccount account)
    {
        _sortedViewModelCollection.Sort(reset: false);
        AccountsUpdated.Raise();
    }
    public event Action AccountsUpdated;
    public override void Dispose()
    {
        _currentTraderAccountProvider.CurrentTraderAccountChanged -= OnCurrentTraderAccountChanged;
        _loginableLinkedAccountRepository.AccountUpdated -= OnAccountUpdated;

        Accounts.Dispose();

        // Without grouping, Accounts was built straight from the sorted collection, and only
        // Accounts is disposed.
        if (AccountsGroupingIsEnabled)
        {
            _sortedViewModelCollection.Dispose();
        }

        base.Dispose();
    }
}
