/*
 * Lists linked accounts from all brokers, keeping only top-level accounts whose broker is
 * available in the current configuration and not suspended. It re-raises each listed account's
 * updates as AccountUpdated. A change in suspension status or in the broker configuration set
 * refreshes the filtered collection, which reapplies FilterAccount. For each listed account a
 * sender-carrying wrapper is kept, subscribed when the account enters the collection and
 * unsubscribed and disposed when it leaves. Ready status comes from the source repository through
 * the base class.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Broker;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Parameters;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using StrongInject;
using System;
using System.Collections.Generic;

namespace Mobile.Domain.Repositories.Account
{
    [Export(typeof(IAvailableTradingAccountsRepository))]
    public sealed class AvailableTradingAccountsRepository : ReadyStatusWrapper, IAvailableTradingAccountsRepository
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IBrokerIsAvailableInCurrentConfigurationProvider _brokerIsAvailableInCurrentConfigurationProvider;
        private readonly IBrokerIsSuspendedProvider _brokerIsSuspendedProvider;
        private readonly IFilteredRepositoryItemsCollection<ICIdTraderAccount> _filteredAccounts;
        /// <summary>
        /// Keeps the exact wrapper given to each account so that the same instance can later be
        /// unsubscribed and disposed.
        /// </summary>
        private readonly Dictionary<ICIdTraderAccount, NotifyUpdatedWithSenderWrapper> _accountUpdatedWithSenderMap = new();

        public AvailableTradingAccountsRepository(
            IAccountsFromAllBrokersRepository accountsFromAllBrokersRepository,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
            IBuildConfiguration buildConfiguration,
            IBrokerConfigurationRepository brokerConfigurationRepository,
            IBrokerIsSuspendedProvider brokerIsSuspendedProvider,
            IBrokerIsAvailableInCurrentConfigurationProvider brokerIsAvailableInCurrentConfigurationProvider)
            : base(accountsFromAllBrokersRepository)
        {
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _brokerIsSuspendedProvider = brokerIsSuspendedProvider;
            _brokerIsAvailableInCurrentConfigurationProvider = brokerIsAvailableInCurrentConfigurationProvider;

            _filteredAccounts = filteredRepositoryItemsCollectionFactory.Create(accountsFromAllBrokersRepository.AllLinkedAccounts,
                new RepositoryItemsRelayFilter<ICIdTraderAccount>(FilterAccount));

            // Accounts already in the collection are subscribed here, because the handlers
            // attached next only hear about later additions and removals.
            _filteredAccounts.ForEach(SubscribeToAccount);
            _filteredAccounts.ItemsAdded += OnAccountsAdded;
            _filteredAccounts.ItemsRemoved += OnAccountsRemoved;

            _brokerIsSuspendedProvider.Changed += OnBrokerConfigurationChanged;
            _brokerConfigurationRepository.SetChanged += OnBrokerConfigurationChanged;
        }

        public IRepositoryItems<ICIdTraderAccount> Accounts => _filteredAccounts;

        public event Action<ICIdTraderAccount> AccountUpdated;

        private void OnBrokerConfigurationChanged()
        {
            _filteredAccounts.Refresh();
        }

        private void OnAccountsRemoved(IEnumerable<ICIdTraderAccount> removedItems)
        {
            removedItems.ForEach(UnsubscribeFromAccount);
        }

        private void OnAccountsAdded(IEnumerable<ICIdTraderAccount> newItems)
        {
            newItems.ForEach(SubscribeToAccount);
        }

        private void SubscribeToAccount(ICIdTraderAccount account)
        {
            _accountUpdatedWithSenderMap[account] = account.AsUpdatedWithSender();
            _accountUpdatedWithSenderMap[account].UpdatedWithSender += RaiseAccountUpdated;
        }

        private void UnsubscribeFromAccount(ICIdTraderAccount account)
        {
            // Uses the indexer, so the account must have been subscribed; an unknown account
            // throws KeyNotFoundException.
            _accountUpdatedWithSenderMap[account].UpdatedWithSender -= RaiseAccountUpdated;
            _accountUpdatedWithSenderMap[account].Dispose();
            _accountUpdatedWithSenderMap.Remove(account);
        }

        private void RaiseAccountUpdated(ICIdTraderAccount account)
        {
            AccountUpdated.Raise(account);
        }

        /// <summary>
        /// An account with a parent is always excluded. A top-level account on a suspended broker
        /// stays out until a suspension Changed event triggers Refresh and the broker is no longer
        /// suspended.
        /// </summary>
        private bool FilterAccount(ICIdTraderAccount account)
        {
            if (account.ParentAccountId != null)
            {
                return false;
            }

            var brokerName = account.BrokerName;
            return _brokerIsAvailableInCurrentConfigurationProvider.IsAvailable(brokerName)
                   && !_brokerIsSuspendedProvider.IsSuspended(brokerName);
        }

        /// <summary>
        /// Unsubscribes and disposes the wrapper for every account still listed before disposing
        /// the collection, then detaches the broker handlers, then lets the base release its part.
        /// </summary>
        public override void Dispose()
        {
            _filteredAccounts.ForEach(UnsubscribeFromAccount);
            _filteredAccounts.Dispose();

            _brokerIsSuspendedProvider.Changed -= OnBrokerConfigurationChanged;
            _brokerConfigurationRepository.SetChanged -= OnBrokerConfigurationChanged;

            base.Dispose();
        }
    }
}
