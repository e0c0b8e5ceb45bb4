/*
 * Exposes a filtered view of the enabled light symbols whose name contains a given currency code.
 * It takes its readiness from the light symbol repository.
 */
using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.Domain.Symbols.AffectedSymbols
{
    public class AffectedSymbolRepository : ReadyStatusWrapper, IAffectedSymbolRepository
    {
        private readonly string _currency;
        private readonly FilteredRepositoryItemsCollection<ILightSymbol> _items;

        public AffectedSymbolRepository(
            string currency,
            ILazyLightSymbolRepository lightSymbolRepository,
            IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory)
            : base(lightSymbolRepository)
        {
            _currency = currency;
            // Loading is requested before the filtered collection is built over EnabledSymbols.
            lightSymbolRepository.LoadItemsIfNeeded();

            _items = new FilteredRepositoryItemsCollection<ILightSymbol>(
                lightSymbolRepository.EnabledSymbols,
                new RepositoryItemsRelayFilter<ILightSymbol>(FilterSymbol),
                repositoryItemsCollectionFactory);
        }

        public IRepositoryItems<ILightSymbol> Items => _items;

        private bool FilterSymbol(ILightSymbol lightSymbol)
        {
            // This is an ordinal, case-sensitive substring match: currency EUR matches EURUSD and
            // GBPEUR. An empty currency matches every symbol.
            return lightSymbol.Name.Contains(_currency);
        }

        /// <summary>
        /// Releases the filtered collection before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            _items.Dispose();
            base.Dispose();
        }
    }
}
