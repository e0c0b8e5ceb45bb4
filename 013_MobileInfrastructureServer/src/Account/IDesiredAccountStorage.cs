namespace Mobile.Infrastructure.Server.Account;

/// <summary>
/// The trader account the app tries to sign in with first. Setting it only changes memory;
/// PersistDesiredAccount saves it as the last logged-in account.
/// </summary>
public interface IDesiredAccountStorage
{
    long? DesiredCtidTraderAccountId { get; }

    event Action StorageStateCheckRequested;

    void SetDesiredCtidTraderAccountId(long ctidTraderAccountId);

    void PersistDesiredAccount();

    void Reset();

    void RequestStorageCheck();
}
