/*
 * Store of loaded symbols, added one at a time and found by id, by name, or by either of two alias
 * kinds. Each lookup may return null.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Repositories
{
    public interface ILoadedSymbolStorage : IReadyStatusProvider
    {
        ISymbol? TryGetLoadedSymbolById(long symbolId);

        ISymbol? TryGetLoadedSymbolByName(string symbolName);

        ISymbol? TryGetLoadedSymbolByTradingCentralAlias(string symbolAlias);

        ISymbol? TryGetLoadedSymbolByAutochartistAlias(string symbolAlias);

        void Add(ISymbol symbolModel);
    }
}
