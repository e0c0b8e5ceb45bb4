/*
 * Exposes the available trading accounts that pass three checks: the enabled-account service
 * enables them, the shared-with-me build settings let them show, and their broker is not
 * suspended. The filtered collection sits over the available-accounts repository's collection. It
 * is refreshed whenever that repository reports an updated account or the suspension provider
 * signals a change. Update notifications are raised again only for accounts still inside the
 * filter after the refresh. Dispose detaches both handlers before disposing the filtered
 * collection.
 */
using System;
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Broker;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.Infrastructure.Server.Connection.CId;

[Export(typeof(IEnabledLinkedAccountRepository))]
public sealed class EnabledLinkedAccountRepository : ReadyStatusWrapper, IEnabledLinkedAccountRepository
{
    private readonly IAvailableTradingAccountsRepository _availableTradingAccountsRepository;
    private readonly IBrokerIsSuspendedProvider _brokerIsSuspendedProvider;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly IEnabledAccountService _enabledAccountService;
    /// <summary>
    /// A live view over the upstream accounts that this class owns and disposes in Dispose.
    /// </summary>
    private readonly IFilteredRepositoryItemsCollection<ICIdTraderAccount> _filteredAccounts;
    private readonly ISharingStatusDetectionService _sharingStatusDetectionService;
    
    public IRepositoryItems<ICIdTraderAccount> Accounts => _filteredAccounts;
    public event Action<ICIdTraderAccount>? AccountUpdated;

    public EnabledLinkedAccountRepository(
        IAvailableTradingAccountsRepository availableTradingAccountsRepository,
        IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
        IBuildConfiguration buildConfiguration,
        IEnabledAccountService enabledAccountService,
        ISharingStatusDetectionService sharingStatusDetectionService,
        IBrokerIsSuspendedProvider brokerIsSuspendedProvider)
        : base(availableTradingAccountsRepository)
    {
        _availableTradingAccountsRepository = availableTradingAccountsRepository;
        _buildConfiguration = buildConfiguration;
        _enabledAccountService = enabledAccountService;
        _sharingStatusDetectionService = sharingStatusDetectionService;
        _brokerIsSuspendedProvider = brokerIsSuspendedProvider;

        _filteredAccounts = filteredRepositoryItemsCollectionFactory.Create(_availableTradingAccountsRepository.Accounts,
            new RepositoryItemsRelayFilter<ICIdTraderAccount>(IsAccountLoginable));

        _availableTradingAccountsRepository.AccountUpdated += OnAccountUpdated;
        // A change in broker suspension can alter the filter result without any account changing,
        // so the whole view is re-evaluated.
        _brokerIsSuspendedProvider.Changed += _filteredAccounts.Refresh;
    }

    public override void Dispose()
    {
        _availableTradingAccountsRepository.AccountUpdated -= OnAccountUpdated;
        _brokerIsSuspendedProvider.Changed -= _filteredAccounts.Refresh;
        _filteredAccounts.Dispose();
        base.Dispose();
    }

    private bool IsAccountLoginable(ICIdTraderAccount account)
    {
        // The conditions short-circuit left to right, so the sharing-status and suspension lookups
        // run only for enabled accounts.
        return _enabledAccountService.IsEnabled(account)
            && CheckIfSharedWithMeAccountIsVisible(account)
            && !_brokerIsSuspendedProvider.IsSuspended(account.BrokerName);
    }

    private bool CheckIfSharedWithMeAccountIsVisible(ICIdTraderAccount account)
    {
        var status = _sharingStatusDetectionService.GetStatus(account);
        // Accounts not shared with the user always pass. Shared-with-me accounts pass only when
        // the build enables both flags, so visible true with shared access false hides them.
        return status != AccountSharingStatus.SharedWithMe
               || _buildConfiguration is { IsSharedWithMeAccountsAreVisible: true, IsSharedAccessEnabled: true };
    }

    private void OnAccountUpdated(ICIdTraderAccount account)
    {
        // Refreshing first lets Contains reflect the updated account; an account that just dropped
        // out of the filter raises nothing.
        _filteredAccounts.Refresh();

        if (_filteredAccounts.Contains(account))
        {
            AccountUpdated.Raise(account);
        }
    }
}
