/*
 * Holds the stored recent-symbol lists keyed by broker name. The map treats them as a dictionary,
 * so each broker keeps its own separate list.
 */
using Core.Mapper.Configuration;

namespace Mobile.Infrastructure.Symbols.RecentSymbols;

public class RecentSymbolsPerBrokerMemento
{
    /// <summary>
    /// Keys are broker names; entries are added by RecentSymbolsPersistenceService when a broker is
    /// first seen.
    /// </summary>
    public Dictionary<string, RecentSymbolsMemento> Items { get; set; } = new();
}

public class RecentSymbolsPerBrokerMementoMap : ClassMap<RecentSymbolsPerBrokerMemento>
{
    public RecentSymbolsPerBrokerMementoMap()
    {
        MapAsDictionary(nameof(RecentSymbolsPerBrokerMemento.Items), m => m.Items, (t, value) => t.Items = value);
    }
}
