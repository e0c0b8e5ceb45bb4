/*
 * Keeps a persisted copy of all linked trader accounts in step with the live repository, so that
 * they can be restored at startup when auto-login is on. At construction a ready live repository
 * is written out at once. If the live repository is not ready, the stored accounts are loaded into
 * the cached repository instead, which happens only with auto-login enabled. After that, any
 * change to the linked accounts, the auto-login setting or the cached accounts rewrites the stored
 * list. The rewritten list is empty whenever auto-login is off.
 */
using Core.Container;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Server.Connection.CId;

namespace Mobile.Infrastructure.Account;

[Export(default(InstanceKind), typeof(ITraderAccountsCacheManager))]
public sealed class TraderAccountsCacheManager : ITraderAccountsCacheManager
{
    private readonly IAccountsFromAllBrokersRepository _accountsFromAllBrokersRepository;
    private readonly ICachedTraderAccountsFromAllBrokersRepository _cachedTraderAccountsFromAllBrokersRepository;
    private readonly ICIdLoginPersistenceService _cIdLoginPersistenceManager;
    private readonly ICidTraderAccountsPersistenceService _cidTraderAccountsPersistenceService;

    public TraderAccountsCacheManager(
        ICidTraderAccountsPersistenceService cidTraderAccountsPersistenceService,
        IAccountsFromAllBrokersRepository accountsFromAllBrokersRepository,
        ICachedTraderAccountsFromAllBrokersRepository cachedTraderAccountsFromAllBrokersRepository,
        ICIdLoginPersistenceService cIdLoginPersistenceManager)
    {
        _cidTraderAccountsPersistenceService = cidTraderAccountsPersistenceService;
        _accountsFromAllBrokersRepository = accountsFromAllBrokersRepository;
        _cachedTraderAccountsFromAllBrokersRepository = cachedTraderAccountsFromAllBrokersRepository;
        _cIdLoginPersistenceManager = cIdLoginPersistenceManager;

        // A ready repository already holds the live accounts, so they are saved; otherwise the
        // stored copy stands in for them until the repository becomes ready.
        if (_accountsFromAllBrokersRepository.IsReady)
        {
            SaveCIdTraderAccountsIfRequired();
        }
        else
        {
            LoadCachedTraderAccounts();
        }

        // Subscribed after the initial load or save, so each later change rewrites the stored list
        // through the same method.
        _accountsFromAllBrokersRepository.AllLinkedAccounts.Changed += SaveCIdTraderAccountsIfRequired;
        _cIdLoginPersistenceManager.IsAutoLoginNeededOnStartChanged += SaveCIdTraderAccountsIfRequired;
        _cachedTraderAccountsFromAllBrokersRepository.ExistingAccountsAreUpdated += SaveCIdTraderAccountsIfRequired;
    }

    private void LoadCachedTraderAccounts()
    {
        // Without auto-login the cached repository is left unset, even if an older stored list
        // exists.
        if (!_cIdLoginPersistenceManager.IsAutoLoginNeededOnStart)
        {
            return;
        }

        var loadedCidTraderAccounts = _cidTraderAccountsPersistenceService.ReadAccounts();
        _cachedTraderAccountsFromAllBrokersRepository.SetCachedTraderAccounts(loadedCidTraderAccounts);
    }

    private void SaveCIdTraderAccountsIfRequired()
    {
        // Writing an empty list when auto-login is off clears anything saved before. For example,
        // turning auto-login off raises IsAutoLoginNeededOnStartChanged, and that handler wipes
        // the stored accounts.
        if (_cIdLoginPersistenceManager.IsAutoLoginNeededOnStart)
        {
            SaveCIdTraderAccountsInMemento(_accountsFromAllBrokersRepository.AllLinkedAccounts);
        }
        else
        {
            SaveCIdTraderAccountsInMemento(Array.Empty<ICIdTraderAccount>());
        }
    }

    private void SaveCIdTraderAccountsInMemento(IEnumerable<ICIdTraderAccount> cIdTraderAccounts)
    {
        _cidTraderAccountsPersistenceService.WriteAccounts(cIdTraderAccounts);
    }

    /// <summary>
    /// Removes the same three handlers added in the constructor.
    /// </summary>
    public void Dispose()
    {
        _cIdLoginPersistenceManager.IsAutoLoginNeededOnStartChanged -= SaveCIdTraderAccountsIfRequired;
        _accountsFromAllBrokersRepository.AllLinkedAccounts.Changed -= SaveCIdTraderAccountsIfRequired;
        _cachedTraderAccountsFromAllBrokersRepository.ExistingAccountsAreUpdated -= SaveCIdTraderAccountsIfRequired;
    }
}
