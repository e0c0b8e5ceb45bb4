/*
 * Same shape as the visible enabled contract: a ready-status provider exposing one read-only
 * trader account collection and nothing more.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Repositories.Account
{
    public interface IVisibleLinkedAccountRepository : IReadyStatusProviderExtended
    {
        IRepositoryItems<ICIdTraderAccount> Accounts { get; }
    }
}
