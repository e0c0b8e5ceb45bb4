/*
 * Defines a disposable watchlist entry that exposes quotes, daily change, state, trend directions
 * and digit info. It raises events when state, quotes or bid/ask direction change. Only SortOrder
 * can be set by callers.
 */
namespace Mobile.Domain.Watchlist;

public interface IWatchlistSymbolItem : IDisposable
{
    Symbols.Quotes.Quote? Bid { get; }

    Symbols.Quotes.Quote? Ask { get; }

    Symbols.Quotes.Quote? High { get; }

    Symbols.Quotes.Quote? Low { get; }

    decimal? Open { get; }

    ValueSources.IValueSourcePerDependency<Symbols.PriceDeviation?> DailyChange { get; }

    Symbols.SymbolState SymbolState { get; }

    Symbols.Trend.TrendDirection AskDirection { get; }

    Symbols.Trend.TrendDirection BidDirection { get; }

    Symbols.DigitsInfo DigitsInfo { get; }

    /// <summary>
    /// The only settable member of the interface; all other values are read-only to consumers.
    /// </summary>
    int SortOrder { get; set; }

    string Name { get; }

    long Id { get; }

    event Action SymbolStateChanged;

    event Action<Symbols.Quotes.IQuoteChangedFlags> QuotesChanged;

    event Action AskDirectionChanged;

    event Action BidDirectionChanged;

    /// <summary>
    /// The return type is nullable, so callers must handle an entry that has no symbol model behind
    /// it.
    /// </summary>
    Symbols.ISymbol? TryGetSymbolModel();
}
