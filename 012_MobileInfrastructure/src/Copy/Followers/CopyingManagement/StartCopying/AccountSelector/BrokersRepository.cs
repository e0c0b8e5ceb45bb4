/*
 * Keeps one selector item per distinct broker name found among the parent accounts, and keeps that
 * list in step with the parent accounts collection. The constructor first builds items from the
 * accounts already present, then registers itself as a listener so that later adds, removals and
 * clears go through the same handlers. Readiness comes from the parent accounts repository through
 * the base wrapper. Dispose removes the listener before disposing the base.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Infrastructure.Copy.Followers.CopyingManagement.StartCopying.AccountSelector
{
    [Export(typeof(IBrokersRepository))]
    public class BrokersRepository : ReadyStatusWrapper, IBrokersRepository,
        IRepositoryItemsEventsListener<ICIdTraderAccount>
    {
        private readonly IRepositoryItemsCollection<BrokerAccountSelectorItem> _items;
        private readonly IParentAccountsRepository _parentAccountsRepository;

        public BrokersRepository(IParentAccountsRepository parentAccountsRepository,
            IRepositoryItemsCollectionFactory itemsCollectionFactory) : base(parentAccountsRepository)
        {
            _parentAccountsRepository = parentAccountsRepository;
            _items = itemsCollectionFactory.Create<BrokerAccountSelectorItem>();
            OnItemsAdded(parentAccountsRepository.Accounts);
            _parentAccountsRepository.Accounts.ItemsEvents.AddListener(this, true);
        }

        public IRepositoryItems<BrokerAccountSelectorItem> Items => _items;

        public void OnCollectionCleared()
        {
            _items.Clear();
        }

        public void OnItemsAdded(IReadOnlyCollection<ICIdTraderAccount> accounts)
        {
            // Takes the first account of each broker and skips brokers that already have an item.
            // For example, with accounts A and B on broker X and C on broker Y, and X already
            // listed, only C becomes a new item.
            var itemsToAdd = accounts.GroupBy(account => account.BrokerName)
                .Select(grouping => grouping.First())
                .Where(account => _items.All(item => item.Account.BrokerName != account.BrokerName)).ToArray();

            _items.AddRange(itemsToAdd.Select(a => new BrokerAccountSelectorItem(a)));
        }

        public void OnItemsRemoved(IReadOnlyCollection<ICIdTraderAccount> a)
        {
            // The removed accounts passed in are not used. Each item is checked against the
            // current parent accounts instead, so an item is dropped only when no remaining
            // account has its broker name.
            var itemsToRemove =
                _items.Where(item => _parentAccountsRepository.Accounts.All(d => d.BrokerName != item.Account.BrokerName))
                    .ToArray();

            _items.RemoveRange(itemsToRemove);
        }

        public override void Dispose()
        {
            _parentAccountsRepository.Accounts.ItemsEvents.RemoveListener(this);
            base.Dispose();
        }
    }
}
