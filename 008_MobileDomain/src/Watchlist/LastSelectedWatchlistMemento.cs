/*
 * Persisted record of the last selected watchlist, with its key, name and broker name. The map
 * binds each property to its stored field name.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Watchlist
{
    public class LastSelectedWatchlistMemento : IRootMemento
    {
        /// <summary>
        /// Defaults to empty strings, so a fresh memento never returns null before anything is
        /// saved.
        /// </summary>
        public string SelectedWatchlistKey { get; internal set; } = string.Empty;
        public string SelectedWatchlistName { get; internal set; } = string.Empty;
        public string SelectedWatchlistBrokerName { get; internal set; } = string.Empty;
    }

    internal class LastSelectedWatchlistMementoMap : ClassMap<LastSelectedWatchlistMemento>
    {
        public LastSelectedWatchlistMementoMap()
        {
            // The stored names spell WatchList with a capital L, unlike the properties; changing
            // these strings changes which stored fields are read back.
            Map("SelectedWatchListKey", t=> t.SelectedWatchlistKey, (t,value)=> t.SelectedWatchlistKey = value);
            Map("SelectedWatchListName", t=> t.SelectedWatchlistName, (t,value)=> t.SelectedWatchlistName = value);
            Map("SelectedWatchListBrokerName", t=> t.SelectedWatchlistBrokerName, (t,value)=> t.SelectedWatchlistBrokerName = value);
        }
    }
}
