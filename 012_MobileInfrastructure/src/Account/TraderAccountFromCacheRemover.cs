/*
 * Removes a trader account by id from two places: the cached accounts-from-all-brokers repository
 * and the persisted CId trader account list. The persisted list is rewritten only when something
 * was actually removed.
 */
using System;
using System.Linq;
using Core.Container;
using Mobile.Domain.Repositories.Account;

namespace Mobile.Infrastructure.Account
{
    [Export(typeof(ITraderAccountFromCacheRemover))]
    public sealed class TraderAccountFromCacheRemover : ITraderAccountFromCacheRemover
    {
        /// <summary>
        /// Lazy, so the cached repository is only resolved on the first removal.
        /// </summary>
        private readonly Lazy<ICachedTraderAccountsFromAllBrokersRepository> _cachedTraderAccountsFromAllBrokersRepositoryLazy;
        private readonly ICidTraderAccountsPersistenceService _cidTraderAccountsPersistenceService;

        public TraderAccountFromCacheRemover(ICidTraderAccountsPersistenceService cidTraderAccountsPersistenceService,
            Lazy<ICachedTraderAccountsFromAllBrokersRepository> cachedTraderAccountsFromAllBrokersRepositoryLazy)
        {
            _cidTraderAccountsPersistenceService = cidTraderAccountsPersistenceService;
            _cachedTraderAccountsFromAllBrokersRepositoryLazy = cachedTraderAccountsFromAllBrokersRepositoryLazy;
        }

        public void RemoveAccountIfExist(long ctidTraderAccountId)
        {
            // The cache removal runs first and unconditionally, whether or not the account is also
            // persisted.
            _cachedTraderAccountsFromAllBrokersRepositoryLazy.Value.RemoveAccount(ctidTraderAccountId);

            var traderAccounts = _cidTraderAccountsPersistenceService.ReadAccounts();
            // Every persisted entry with this id is filtered out, not just the first one.
            var accountsWithoutDuplicates = traderAccounts.Where(account => account.CtidTraderAccountId != ctidTraderAccountId).ToList();

            // Equal counts mean no entry matched, so the write is skipped. For example, with three
            // stored accounts and one match, two are written back; with no match, nothing is
            // written.
            if (accountsWithoutDuplicates.Count == traderAccounts.Count)
            {
                return;
            }

            _cidTraderAccountsPersistenceService.WriteAccounts(accountsWithoutDuplicates);
        }
    }
}
