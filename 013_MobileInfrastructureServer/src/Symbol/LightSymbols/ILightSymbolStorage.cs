/*
 * Stores light symbols as repository items, adds or updates one or many, and looks one up by id,
 * with a nullable result when none is found.
 */
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Symbol.LightSymbols
{
    public interface ILightSymbolStorage
    {
        IRepositoryItems<ILightSymbol> Symbols { get; }

        void AddOrUpdate(ILightSymbol lightSymbol);
        void AddOrUpdateRange(IEnumerable<ILightSymbol> lightSymbols);
        ILightSymbol? GetSymbolById(long id);
    }
}
