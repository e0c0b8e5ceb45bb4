/*
 * Disposable loop that holds a set of symbols, which can be added, removed or cleared. It offers
 * TryMoveNext and a RefreshSymbolModel event that carries a symbol.
 */
using System;

namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    public interface IRefreshMarketDepthLoop : IDisposable
    {
        void AddSymbol(ISymbol symbolModel);

        void RemoveSymbol(ISymbol symbolModel);

        void Clear();

        event Action<ISymbol> RefreshSymbolModel;

        void TryMoveNext();
    }
}
