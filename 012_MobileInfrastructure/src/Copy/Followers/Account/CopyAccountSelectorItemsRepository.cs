/*
 * Builds the account selector's items from a filtered view of the parent accounts. The constructor
 * fills the list from the accounts that pass the filter. After that, the filtered collection's add
 * and remove events keep the list in step and raise ItemsChanged. Dispose detaches those handlers
 * and disposes the filtered view, which this class created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.Infrastructure.Copy.Followers.Account
{
    /// <summary>
    /// The account selector's items: one ParentAccountItem per parent account that passes the
    /// caller's filter, following the parent accounts as they come and go.
    /// </summary>
    [Export(InstanceKind.Transient, typeof(ICopyAccountSelectorItemsRepository))]
    public class CopyAccountSelectorItemsRepository : ICopyAccountSelectorItemsRepository
    {
        private readonly IFilteredRepositoryItemsCollection<ICIdTraderAccount> _accounts;
        private readonly IRepositoryItemsCollection<IAccountSelectorItem> _items;

        public CopyAccountSelectorItemsRepository(IRepositoryItemsFilter<ICIdTraderAccount> filter,
            IParentAccountsRepository parentAccountsRepository,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
            IRepositoryItemsCollectionFactory itemsCollectionFactory)
        {
            _accounts = filteredRepositoryItemsCollectionFactory.Create(parentAccountsRepository.Accounts, filter);
            _items = itemsCollectionFactory.Create<IAccountSelectorItem>();
            // ToArray hands the collection a finished list rather than a lazy query over
            // _accounts.
            _items.AddRange(_accounts.Select(account => new ParentAccountItem(account)).ToArray());
            _accounts.ItemsAdded += OnAccountsAdded;
            _accounts.ItemsRemoved += OnAccountsRemoved;
        }

        public IRepositoryItemsCollection<IAccountSelectorItem> Items => _items;

        public event Action ItemsChanged;

        private void OnAccountsAdded(IEnumerable<ICIdTraderAccount> accounts)
        {
            _items.AddRange(accounts.Select(account => new ParentAccountItem(account)).ToArray());
            // Raised once per batch, after _items already holds the new items.
            ItemsChanged.Raise();
        }

        private void OnAccountsRemoved(IEnumerable<ICIdTraderAccount> accounts)
        {
            // Items are matched to removed accounts through a set, so each item costs one lookup;
            // for example, removing 2 of 10 accounts scans the 10 items once.
            var removed = accounts.ToHashSet();
            // ToArray collects the matches before RemoveRange, so _items is not changed while the
            // Where over it is still enumerating.
            _items.RemoveRange(_items.Where(item => removed.Contains(item.Account)).ToArray());
            ItemsChanged.Raise();
        }

        public void Dispose()
        {
            _accounts.ItemsAdded -= OnAccountsAdded;
            _accounts.ItemsRemoved -= OnAccountsRemoved;
            // Disposes the filtered view because the constructor created it; _items is left as it
            // is.
            _accounts.Dispose();
        }
    }
}
