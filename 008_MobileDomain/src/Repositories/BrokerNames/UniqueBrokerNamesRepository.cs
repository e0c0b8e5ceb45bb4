/*
 * Exposes the distinct broker names across all linked accounts from every broker, with no filter
 * for broker availability, suspension or parent account. A converter maps each account to its
 * BrokerName, and the distinct collection factory builds the collection from the source accounts
 * and that converter. For example, three accounts on two brokers yield two names. Ready status
 * comes from the accounts repository through the base class, and Dispose releases the collection
 * before the base.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Converting;
using Mobile.Domain.Repositories.Collections.Converting.Distinct;
using Mobile.Domain.Repositories.Collections.Filtering;
using StrongInject;

namespace Mobile.Domain.Repositories.BrokerNames
{
    [Export(typeof(IUniqueBrokerNamesRepository))]
    public sealed class UniqueBrokerNamesRepository : ReadyStatusWrapper, IUniqueBrokerNamesRepository
    {
        private readonly IDisposableRepositoryItems<string> _items;

        public UniqueBrokerNamesRepository(
            IAccountsFromAllBrokersRepository accountsFromAllBrokersRepository,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
            IConvertedRepositoryDistinctItemsCollectionFactory convertedRepositoryDistinctItemsCollectionFactory,
            IRepositoryItemsConverterFactory repositoryItemsConverterFactory)
            : base(accountsFromAllBrokersRepository)
        {
            var converter = repositoryItemsConverterFactory.Create<ICIdTraderAccount, string>(account => account.BrokerName);
            _items = convertedRepositoryDistinctItemsCollectionFactory.Create(accountsFromAllBrokersRepository.AllLinkedAccounts, converter);
        }

        public IRepositoryItems<string> BrokerNames => _items;

        public override void Dispose()
        {
            _items.Dispose();
            base.Dispose();
        }
    }
}
