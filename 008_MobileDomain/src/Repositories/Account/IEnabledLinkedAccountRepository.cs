/*
 * Provides a ready-status-aware view of linked trader accounts with a per-account update event,
 * the same member shape as the available trading accounts contract.
 */
using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Repositories.Account
{
    public interface IEnabledLinkedAccountRepository : IReadyStatusProviderExtended
    {
        IRepositoryItems<ICIdTraderAccount> Accounts { get; }

        event Action<ICIdTraderAccount> AccountUpdated;
    }
}
