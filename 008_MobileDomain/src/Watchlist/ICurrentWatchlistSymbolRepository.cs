/*
 * Lists the current watchlist's symbols with loading status, an order-change event and a
 * LoadedServerDataOnce flag.
 */
using System;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Watchlist
{
    public interface ICurrentWatchlistSymbolRepository : ILoadingStatusProvider
    {
        IRepositoryItemsCollection<IWatchlistSymbolWrapper> Items { get; }
        event Action SymbolsOrderChanged;
        bool LoadedServerDataOnce { get; }
    }
}
