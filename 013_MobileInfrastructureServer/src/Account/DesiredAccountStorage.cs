using Mobile.Domain.User;

namespace Mobile.Infrastructure.Server.Account;

/// <summary>
/// Starts from the last logged-in account id, so after a restart the same account is tried first.
/// </summary>
[Export(InstanceKind.Single, typeof(IDesiredAccountStorage))]
public class DesiredAccountStorage : IDesiredAccountStorage
{
    private readonly ILastLoggedInCidAccountPersistenceService _lastLoggedInCidAccountPersistenceService;

    public DesiredAccountStorage(ILastLoggedInCidAccountPersistenceService lastLoggedInCidAccountPersistenceService)
    {
        _lastLoggedInCidAccountPersistenceService = lastLoggedInCidAccountPersistenceService;
        DesiredCtidTraderAccountId = lastLoggedInCidAccountPersistenceService.GetLastCtidAccountId();
    }

    public long? DesiredCtidTraderAccountId { get; private set; }

    public event Action StorageStateCheckRequested;

    public void SetDesiredCtidTraderAccountId(long ctidTraderAccountId)
    {
        DesiredCtidTraderAccountId = ctidTraderAccountId;
    }

    public void PersistDesiredAccount()
    {
        _lastLoggedInCidAccountPersistenceService.SetLastCtidAccountId(DesiredCtidTraderAccountId);
    }

    /// <summary>
    /// Forgets the id in memory and in storage, so the next start does not try the removed account.
    /// </summary>
    public void Reset()
    {
        DesiredCtidTraderAccountId = null;
        _lastLoggedInCidAccountPersistenceService.SetLastCtidAccountId(null);
    }

    public void RequestStorageCheck()
    {
        StorageStateCheckRequested?.Invoke();
    }
}
