/*
 * Maps the root memento's SymbolsPerBroker dictionary under the "SymbolsPerBroker" key through its
 * getter and setter.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Watchlist;

internal class WatchlistSymbolsRootMementoMap : ClassMap<WatchlistSymbolsRootMemento>
{
	public WatchlistSymbolsRootMementoMap()
	{
		MapAsDictionary("SymbolsPerBroker", t => t.SymbolsPerBroker, (t, value) => t.SymbolsPerBroker = value);
	}
}
