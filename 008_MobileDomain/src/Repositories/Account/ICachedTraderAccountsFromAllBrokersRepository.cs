/*
 * Holds a replaceable cached set of trader accounts. Callers push in a whole collection, remove
 * single entries by numeric id, and listen for a parameterless update event.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Repositories.Account
{
    public interface ICachedTraderAccountsFromAllBrokersRepository
    {
        IRepositoryItems<ICIdTraderAccount> CachedTraderAccounts { get; }

        void SetCachedTraderAccounts(IReadOnlyCollection<ICIdTraderAccount> accounts);
                
        /// <summary>
        /// Removal is keyed by the long account id, not by the account object.
        /// </summary>
        void RemoveAccount(long ctidTraderAccountId);

        event Action ExistingAccountsAreUpdated;
    }
}
