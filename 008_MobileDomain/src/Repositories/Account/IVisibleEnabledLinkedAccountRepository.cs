/*
 * Provides a ready-status-aware, read-only collection of trader accounts with no per-account
 * update event.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Repositories.Account
{
    public interface IVisibleEnabledLinkedAccountRepository : IReadyStatusProviderExtended
    {
        IRepositoryItems<ICIdTraderAccount> Accounts { get; }
    }
}
