/*
 * Keeps one mutable quotes object per symbol id in an in-memory dictionary, so code that writes
 * quotes and code that reads them share the same instance. An entry is created in one of two ways:
 * from a watchlist memento, or as a zeroed placeholder on the first lookup of an unknown id.
 * Entries stay until RemoveSymbolQuotes is called for that id.
 */
using System.Diagnostics.CodeAnalysis;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Watchlist;

namespace Mobile.Domain.Symbols.Quotes;

[Export(typeof(ICachedQuotesStorage))]
public class CachedQuotesStorage : ICachedQuotesStorage
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("CachedQuotesStorage");
    private readonly Dictionary<long, SymbolQuotes> _cachedQuotes = new();

    public ISymbolQuotes CreateAndAddQuotes(WatchlistSymbolMemento memento)
    {
        var quotes = new SymbolQuotes(memento.Digits, memento.PipPosition, memento.High, memento.Low, memento.Bid, memento.Ask,
            memento.BidDirection, memento.AskDirection, memento.Open);

        // Indexer assignment replaces any existing entry, so a second memento for the same symbol
        // drops the earlier quotes object from the cache.
        _cachedQuotes[memento.SymbolId] = quotes;

        return quotes;
    }

    public IWritableSymbolQuotesWithDigitsUpdate GetOrAddQuotes(long symbolId)
    {
        if (_cachedQuotes.TryGetValue(symbolId, out var writableQuote))
        {
            return writableQuote;
        }

        // The placeholder has zero digits, zero pip position and default prices, and later writers
        // fill it in through the writable interface.
        var quotes = new SymbolQuotes(0, 0, default, default, default, default, default, default, default);

        _cachedQuotes[symbolId] = quotes;

        return quotes;
    }

    public bool TryGetCachedQuotes(long symbolId, [NotNullWhen(true)] out IWritableSymbolQuotesWithDigitsUpdate? writableSymbolQuotes)
    {
        if (_cachedQuotes.TryGetValue(symbolId, out var quotes))
        {
            writableSymbolQuotes = quotes;

            return true;
        }

        writableSymbolQuotes = null;

        return false;
    }

    public bool RemoveSymbolQuotes(long symbolId)
    {
        // Logs only when an entry exists. An unknown id returns false without logging.
        if (_cachedQuotes.TryGetValue(symbolId, out _))
        {
            _logger.Info($"Removing cached quotes for symbol {symbolId}");

            return _cachedQuotes.Remove(symbolId);
        }

        return false;
    }
}
