/*
 * Holds cached trader accounts keyed by trader account id and relays each held account's Updated
 * event as ExistingAccountsAreUpdated. SetCachedTraderAccounts replaces the whole set: it detaches
 * from the old accounts before clearing, then attaches to the new ones. Dispose drops every
 * subscription but leaves the accounts in the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Dictionary;

namespace Mobile.Domain.Repositories.Account
{
    /// <summary>
    /// The trader accounts stored at the last run, shown until the live list arrives. A change of
    /// any held account, or a removal, raises ExistingAccountsAreUpdated.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ICachedTraderAccountsFromAllBrokersRepository))]
    public sealed class CachedTraderAccountsFromAllBrokersRepository : ICachedTraderAccountsFromAllBrokersRepository, IDisposable
    {
        private readonly IRepositoryItemsDictionary<long, ICIdTraderAccount> _accounts;

        public CachedTraderAccountsFromAllBrokersRepository(IRepositoryItemsDictionaryFactory repositoryItemsDictionaryFactory)
        {
            // Entries are keyed by CtidTraderAccountId.
            _accounts = repositoryItemsDictionaryFactory.Create<long, ICIdTraderAccount>(a => a.CtidTraderAccountId);
        }

        public IRepositoryItems<ICIdTraderAccount> CachedTraderAccounts => _accounts;

        public event Action ExistingAccountsAreUpdated;

        public void SetCachedTraderAccounts(IReadOnlyCollection<ICIdTraderAccount> accounts)
        {
            // This must run before Clear, which would lose the references needed to detach the
            // handlers.
            Unsubscribe(_accounts);
            _accounts.Clear();

            // The last account with a given id wins, as the dictionary holds one per id.
            var distinct = accounts.GroupBy(a => a.CtidTraderAccountId).Select(g => g.Last()).ToArray();

            // Only the accounts that were kept get a handler; a dropped duplicate is never hooked.
            foreach (var account in distinct)
            {
                account.Updated += OnAccountUpdated;
            }

            // Replacing the set raises no ExistingAccountsAreUpdated; only account updates and
            // RemoveAccount do.
            _accounts.AddRange(distinct);
        }

        public void RemoveAccount(long ctidTraderAccountId)
        {
            // An unknown id does nothing and raises nothing.
            if (!_accounts.TryGetValue(ctidTraderAccountId, out var account))
            {
                return;
            }

            account.Updated -= OnAccountUpdated;
            _accounts.RemoveByKey(ctidTraderAccountId);
            ExistingAccountsAreUpdated.Raise();
        }

        private void OnAccountUpdated()
        {
            ExistingAccountsAreUpdated.Raise();
        }

        private void Unsubscribe(IEnumerable<ICIdTraderAccount> accounts)
        {
            // Copies the accounts first, so the loop does not enumerate the live dictionary while
            // handlers are detached.
            foreach (var account in accounts.ToArray())
            {
                account.Updated -= OnAccountUpdated;
            }
        }

        public void Dispose()
        {
            Unsubscribe(_accounts);
        }
    }
}
