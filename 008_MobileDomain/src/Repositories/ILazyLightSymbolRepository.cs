/*
 * All light symbols and the enabled ones, with a lookup by id that may return null. Loading is
 * triggered through LoadItemsIfNeeded.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Repositories
{
    public interface ILazyLightSymbolRepository : IReadyStatusProviderExtended
    {
        IRepositoryItems<ILightSymbol> Symbols { get; }

        IRepositoryItems<ILightSymbol> EnabledSymbols { get; }

        ILightSymbol? GetSymbolById(long symbolId);

        void LoadItemsIfNeeded();
    }
}
