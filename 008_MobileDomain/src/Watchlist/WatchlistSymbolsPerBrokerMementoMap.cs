/*
 * Maps the per-broker memento's SymbolsPerEnvironment dictionary under the key
 * "SymbolsPerEnvironment" through its getter and setter.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Watchlist;

internal class WatchlistSymbolsPerBrokerMementoMap : ClassMap<WatchlistSymbolsPerBrokerMemento>
{
	public WatchlistSymbolsPerBrokerMementoMap()
	{
		MapAsDictionary("SymbolsPerEnvironment", t => t.SymbolsPerEnvironment, (t, value) => t.SymbolsPerEnvironment = value);
	}
}
