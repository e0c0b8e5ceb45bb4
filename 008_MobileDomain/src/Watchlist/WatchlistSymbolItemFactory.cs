/*
 * Builds watchlist items in two ways: from a stored memento, by delegating to a separate
 * cached-item factory, or from a live symbol, by constructing a ServerWatchlistSymbolItem with the
 * held value-source factories and cache service. The factory keeps no state beyond its injected
 * dependencies. Each server item it returns has subscribed to its symbol and must be disposed to
 * detach.
 */
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes.ValueSources;
using Mobile.Domain.Symbols.SymbolStatus.Factories;

namespace Mobile.Domain.Watchlist;

/// <summary>
/// Defines a factory for individual <see cref="IWatchlistSymbolItem" />'s.
/// </summary>
[Export(typeof(IWatchlistSymbolItemFactory))]
[InstancePerLifetimeScope]
public class WatchlistSymbolItemFactory : IWatchlistSymbolItemFactory
{
    private readonly IPriceDeviationValueSourceFactory _priceDeviationValueSourceFactory;
    private readonly ISymbolStatusValueSourceFactory _symbolStatusValueSourceFactory;
    private readonly ICachedWatchlistSymbolItemFactory _cachedWatchlistSymbolItemFactory;
    private readonly IWatchlistSymbolsCacheService _watchlistSymbolsCacheService;

    public WatchlistSymbolItemFactory(
        IWatchlistSymbolsCacheService watchlistSymbolsCacheService,
        ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory,
        IPriceDeviationValueSourceFactory priceDeviationValueSourceFactory,
        ICachedWatchlistSymbolItemFactory cachedWatchlistSymbolItemFactory)
    {
        _watchlistSymbolsCacheService = watchlistSymbolsCacheService;
        _symbolStatusValueSourceFactory = symbolStatusValueSourceFactory;
        _priceDeviationValueSourceFactory = priceDeviationValueSourceFactory;
        _cachedWatchlistSymbolItemFactory = cachedWatchlistSymbolItemFactory;
    }

    /// <inheritdoc />
    public IWatchlistSymbolItem CreateCachedSymbol(WatchlistSymbolMemento memento)
    {
        return _cachedWatchlistSymbolItemFactory.CreateCachedSymbol(memento);
    }

    /// <inheritdoc />
    public IWatchlistSymbolItem CreateServerSymbol(ISymbol symbolModel)
    {
        // Each call creates a separate item; two calls for the same symbol give two items, each
        // subscribed to it and writing to the same cache service.
        return new ServerWatchlistSymbolItem(
            symbolModel,
            _symbolStatusValueSourceFactory,
            _priceDeviationValueSourceFactory,
            _watchlistSymbolsCacheService);
    }
}
