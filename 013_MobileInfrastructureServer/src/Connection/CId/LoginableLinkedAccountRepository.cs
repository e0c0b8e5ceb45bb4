/*
 * Narrows the enabled linked accounts to those that can be logged into. An account needs a
 * non-empty trader token. When cross-broker support is enabled but the signed-in profile has no
 * confirmed email, OAuth broker accounts are left out. The filtered view is exposed through both
 * exported interfaces and searched by the FindTraderAccount overloads. Upstream update events
 * trigger a refresh and are passed on only for accounts that stay in the view.
 */
using System;
using System.Linq;
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
namespace Mobile.Infrastructure.Server.Connection.CId;

[Export(typeof(ILoginableLinkedAccountRepository), typeof(ILoginableCachedAccountRepository))]
public sealed class LoginableLinkedAccountRepository : ReadyStatusWrapper, ILoginableLinkedAccountRepository, ILoginableCachedAccountRepository
{
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICIdLoginService _cIdLoginService;
    private readonly IEnabledLinkedAccountRepository _enabledLinkedAccountRepository;
    private readonly IFilteredRepositoryItemsCollection<ICIdTraderAccount> _filteredAccounts;

    public LoginableLinkedAccountRepository(
        IEnabledLinkedAccountRepository enabledLinkedAccountRepository,
        IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
        IBuildConfiguration buildConfiguration,
        ICIdLoginService cIdLoginService)
        : base(enabledLinkedAccountRepository)
    {
        _enabledLinkedAccountRepository = enabledLinkedAccountRepository;
        _buildConfiguration = buildConfiguration;
        _cIdLoginService = cIdLoginService;

        // Built on the enabled repository's filtered view, so an account must pass both filters.
        // This class refreshes it only from its AccountUpdated handler.
        _filteredAccounts = filteredRepositoryItemsCollectionFactory.Create(_enabledLinkedAccountRepository.Accounts,
            new RepositoryItemsRelayFilter<ICIdTraderAccount>(IsAccountLoginable));

        _enabledLinkedAccountRepository.AccountUpdated += OnAccountUpdated;
    }

    public override void Dispose()
    {
        _enabledLinkedAccountRepository.AccountUpdated -= OnAccountUpdated;
        _filteredAccounts.Dispose();
        base.Dispose();
    }

    public IRepositoryItems<ICIdTraderAccount> Accounts => _filteredAccounts;

    /// <summary>
    /// Each lookup returns the first match in the filtered view's enumeration order, or null. The
    /// overloads differ only in which extra fields must also match.
    /// </summary>
    public ICIdTraderAccount? FindTraderAccount(long traderLogin)
    {
        return Accounts.FirstOrDefault(c => c.TraderLogin == traderLogin);
    }

    public ICIdTraderAccount? FindTraderAccount(long traderLogin, string plantId)
    {
        return Accounts.FirstOrDefault(c => c.TraderLogin == traderLogin && c.PlantId == plantId);
    }

    public ICIdTraderAccount? FindTraderAccount(long traderLogin, string environment, string plantId)
    {
        return Accounts.FirstOrDefault(c => c.TraderLogin == traderLogin && c.Environment == environment && c.PlantId == plantId);
    }

    public ICIdTraderAccount? FindTraderAccount(string brokerName, long traderLogin)
    {
        return Accounts.FirstOrDefault(c => c.TraderLogin == traderLogin && c.BrokerName == brokerName);
    }

    public event Action<ICIdTraderAccount>? AccountUpdated;
    
    private bool IsAccountLoginable(ICIdTraderAccount account)
    {
        // Accounts without a trader token are never loginable, whatever the build configuration.
        if (account.TraderToken.IsNullOrEmpty())
        {
            return false;
        }

        // A missing profile counts as unconfirmed because null != true. For example, with
        // cross-broker enabled and UserProfile null, only non-OAuth accounts are kept.
        if (_buildConfiguration.CrossBrokerType == CrossBrokerType.Enabled && _cIdLoginService.UserProfile?.IsEmailConfirmed != true)
        {
            return !account.IsOAuthBroker;
        }

        return true;
    }

    private void OnAccountUpdated(ICIdTraderAccount account)
    {
        // Refreshing before the membership check makes the forwarded event follow this filter's
        // current result.
        _filteredAccounts.Refresh();

        if (_filteredAccounts.Contains(account))
        {
            AccountUpdated.Raise(account);
        }
    }
}
