/*
 * Enabled popular light symbols, whose loading is triggered through LoadPopularSymbolsIfNeeded.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Repositories
{
    public interface ILazyPopularLightSymbolRepository : IReadyStatusProviderExtended
    {
        IRepositoryItems<ILightSymbol> EnabledSymbols { get; }

        void LoadPopularSymbolsIfNeeded();
    }
}
