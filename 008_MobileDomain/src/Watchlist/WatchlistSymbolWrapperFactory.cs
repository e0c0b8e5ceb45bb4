/*
 * Exported factory that builds a WatchlistSymbolWrapper from a saved watchlist symbol memento. The
 * symbol repository, item factory and private cancellation token factory are injected once and
 * passed to every wrapper it creates.
 */
using System.Reactive.Subjects;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Watchlist
{
    [Export(typeof(IWatchlistSymbolWrapperFactory))]
    public class WatchlistSymbolWrapperFactory: IWatchlistSymbolWrapperFactory
    {
        private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
        private readonly ISymbolRepository _symbolRepository;
        private readonly IWatchlistSymbolItemFactory _watchlistSymbolItemFactory;

        public WatchlistSymbolWrapperFactory(ISymbolRepository symbolRepository, IWatchlistSymbolItemFactory watchlistSymbolItemFactory, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            _symbolRepository = symbolRepository;
            _watchlistSymbolItemFactory = watchlistSymbolItemFactory;
            _privateCancellationTokenFactory = privateCancellationTokenFactory;
        }

        public IWatchlistSymbolWrapper Create(WatchlistSymbolMemento memento)
        {
            // Nothing is cached: each call returns a new wrapper, so two calls with the same
            // memento give two separate instances.
            return new WatchlistSymbolWrapper(memento, _watchlistSymbolItemFactory, _symbolRepository, _privateCancellationTokenFactory);
        }
    }

}
