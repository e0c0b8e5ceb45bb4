/*
 * Creates one AffectedSymbolRepository per currency and hands each the same injected light symbol
 * repository and collection factory.
 */
using Core.Container;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Symbols.AffectedSymbols
{
    [Export(typeof(IAffectedSymbolRepositoryFactory))]
    public class AffectedSymbolRepositoryFactory : IAffectedSymbolRepositoryFactory
    {
        private readonly ILazyLightSymbolRepository _lightSymbolRepository;
        private readonly IRepositoryItemsCollectionFactory _repositoryItemsCollectionFactory;

        public AffectedSymbolRepositoryFactory(ILazyLightSymbolRepository lightSymbolRepository, IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory)
        {
            _lightSymbolRepository = lightSymbolRepository;
            _repositoryItemsCollectionFactory = repositoryItemsCollectionFactory;
        }

        /// <summary>
        /// Each call returns a new instance that owns a filtered collection, which it releases only
        /// in its own Dispose.
        /// </summary>
        public IAffectedSymbolRepository Create(string currency)
        {
            return new AffectedSymbolRepository(currency, _lightSymbolRepository, _repositoryItemsCollectionFactory);
        }
    }
}
