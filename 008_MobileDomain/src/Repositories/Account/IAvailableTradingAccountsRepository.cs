/*
 * Exposes a ready-status-aware collection of trader accounts and an event that carries the single
 * account that changed.
 */
using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Repositories.Account
{
    public interface IAvailableTradingAccountsRepository : IReadyStatusProviderExtended
    {
        IRepositoryItems<ICIdTraderAccount> Accounts { get; }

        event Action<ICIdTraderAccount> AccountUpdated;
    }
}
