/*
 * Maps the memento's one stored flag, HasPopularMarketWatchlistBeenRemoved, under its own property
 * name, with a getter to read it and a setter to restore it.
 */
using Core.Mapper.Configuration;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist;

public class WatchlistCollectionStateRootMementoMap : ClassMap<WatchlistCollectionStateRootMemento>
{
    public WatchlistCollectionStateRootMementoMap()
    {
        Map(nameof(WatchlistCollectionStateRootMemento.HasPopularMarketWatchlistBeenRemoved),
            m => m.HasPopularMarketWatchlistBeenRemoved, (m, value) => m.HasPopularMarketWatchlistBeenRemoved = value);
    }
}
