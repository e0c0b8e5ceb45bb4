using Mobile.Domain.CId.Account;

namespace Mobile.Infrastructure.Server.Account;

/// <summary>
/// Shared accounts the user has not accepted yet; signing in to them is skipped.
/// </summary>
public interface IRejectedSharedAccountsService
{
    void AddIfNeeded(ICIdTraderAccount account);

    void Remove(ICIdTraderAccount account);

    bool Contains(ICIdTraderAccount account);

    bool ContainsDesiredAccount();
}
