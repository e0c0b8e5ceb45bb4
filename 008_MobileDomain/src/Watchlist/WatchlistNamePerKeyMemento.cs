/*
 * Root persisted record mapping keys to watchlist names; it starts empty, and the map replaces the
 * whole dictionary with the loaded one instead of merging entries.
 */
namespace Mobile.Domain.Watchlist
{
    using System.Collections.Generic;
    using Core.Mapper.Configuration;
    using Mobile.Domain.Persistence;

    public class WatchlistNamePerKeyMemento : IRootMemento
    {
        public Dictionary<string, string> WatchlistNamesPerKeys { get; internal set; } = new Dictionary<string, string>();
    }

    internal class WatchlistNamePerKeyMementoMap : ClassMap<WatchlistNamePerKeyMemento>
    {
        public WatchlistNamePerKeyMementoMap()
        {
            Map(t => t.WatchlistNamesPerKeys, (parent, value) => parent.WatchlistNamesPerKeys = value);
        }
    }
}
