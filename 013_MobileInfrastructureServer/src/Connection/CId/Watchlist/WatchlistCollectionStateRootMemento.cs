using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist;

/// <summary>
/// Stored state of the watchlist collection: whether the user removed the popular markets
/// watchlist, so that it is not created again.
/// </summary>
public class WatchlistCollectionStateRootMemento : IStorableMemento, IRootMemento
{
    public bool HasPopularMarketWatchlistBeenRemoved { get; set; }
}
