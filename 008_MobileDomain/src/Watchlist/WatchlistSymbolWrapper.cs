/*
 * Shows a watchlist row at once by building a cached item from the memento, while a background
 * task waits for the symbol repository, looks the symbol up by name and swaps in a server-backed
 * item. The swap keeps the sort order, disposes the cached item and raises SymbolItemChanged,
 * after which subscribers read WatchlistSymbolItem again. Dispose cancels the lookup through the
 * private token and disposes whichever item is current.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Watchlist
{
    /// <summary>
    /// A watchlist row. It starts with the item cached from the memento, so the row shows at once,
    /// then looks the symbol up in the repository and switches to the live item when found. The
    /// cached item is disposed on the switch.
    /// </summary>
    public sealed class WatchlistSymbolWrapper : IWatchlistSymbolWrapper
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(WatchlistSymbolWrapper));

        private readonly IWatchlistSymbolItemFactory _watchlistSymbolItemFactory;
        private readonly ISymbolRepository _symbolRepository;
        private readonly IPrivateCancellationToken _cancellationToken;
        private bool _isDisposed;

        public WatchlistSymbolWrapper(WatchlistSymbolMemento memento, IWatchlistSymbolItemFactory watchlistSymbolItemFactory,
            ISymbolRepository symbolRepository, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            _watchlistSymbolItemFactory = watchlistSymbolItemFactory;
            _symbolRepository = symbolRepository;
            _cancellationToken = privateCancellationTokenFactory.Create();

            WatchlistSymbolItem = watchlistSymbolItemFactory.CreateCachedSymbol(memento);
            // The task is discarded, so the constructor returns with the cached item in place
            // before any lookup completes.
            _ = ReplaceWithServerSymbolAsync(memento.SymbolName);
        }

        public IWatchlistSymbolItem WatchlistSymbolItem { get; private set; }

        public event Action SymbolItemChanged;

        private async Task ReplaceWithServerSymbolAsync(string symbolName)
        {
            try
            {
                // Dispose cancels this token; a cancellation exception from either await is
                // swallowed by the catch below.
                await _symbolRepository.ReadyAsync(_cancellationToken.PublicToken);
                var result = await _symbolRepository.GetSymbolModelByName(symbolName, _cancellationToken.PublicToken).HandleCancellation();
                // Checked after the awaits because Dispose may have run in the meantime, and
                // installing a new item then would leave it undisposed; a null result is left
                // alone in the same way.
                if (_isDisposed || result == null)
                {
                    return;
                }

                if (!result.Succeed || result.SymbolModel == null)
                {
                    _logger.Info($"Watchlist symbol {symbolName} was not found on the server, the cached copy stays.");
                    return;
                }

                var cachedItem = WatchlistSymbolItem;
                var serverItem = _watchlistSymbolItemFactory.CreateServerSymbol(result.SymbolModel);
                // SortOrder is carried over so the row keeps its place in the list.
                serverItem.SortOrder = cachedItem.SortOrder;
                // The new item is installed before the old one is disposed, so WatchlistSymbolItem
                // never points to a disposed item.
                WatchlistSymbolItem = serverItem;
                cachedItem.Dispose();
                SymbolItemChanged?.Invoke();
            }
            catch (OperationCanceledException)
            {
            }
        }

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
            _cancellationToken.TryCancel();
            _cancellationToken.Dispose();
            WatchlistSymbolItem.Dispose();
        }
    }
}
