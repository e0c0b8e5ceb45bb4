/*
 * Persisted map from broker name to the key of the watchlist last selected under that broker, with
 * its mapping for storage.
 */
using System.Collections.Generic;
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Watchlist
{
    public class LastSelectedWatchlistPerBrokerMemento : IRootMemento
    {
        public Dictionary<string, string> SelectedWatchlistsPerBrokers { get; internal set; } = new Dictionary<string, string>();
    }

    internal class LastSelectedWatchlistPerBrokerMementoMap : ClassMap<LastSelectedWatchlistPerBrokerMemento>
    {
        public LastSelectedWatchlistPerBrokerMementoMap()
        {
            // Uses nameof, so renaming the property also renames the stored field and stops
            // earlier saved data from being read.
            Map(nameof(LastSelectedWatchlistPerBrokerMemento.SelectedWatchlistsPerBrokers), t=> t.SelectedWatchlistsPerBrokers, (t,value)=> t.SelectedWatchlistsPerBrokers = value);
        }
    }
}
