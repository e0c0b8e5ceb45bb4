/*
 * Disposable observable symbol holder that also reports readiness, updates, quote changes by quote
 * type, and ask and bid direction changes.
 */
using System;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Context
{
    public interface ISymbolContext : IContext<ISymbol>, IDisposable
    {
        event Action IsReadyChanged;
        event Action Updated;
        event Action<QuoteType> QuotesChanged;
        event Action AskDirectionChanged;
        event Action BidDirectionChanged;
    }
}
