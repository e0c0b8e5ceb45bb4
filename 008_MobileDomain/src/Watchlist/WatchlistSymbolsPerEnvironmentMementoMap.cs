/*
 * Maps the environment memento's Symbols list as a collection under the key "Symbols".
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Watchlist;

internal class WatchlistSymbolsPerEnvironmentMementoMap : ClassMap<WatchlistSymbolsPerEnvironmentMemento>
{
	public WatchlistSymbolsPerEnvironmentMementoMap()
	{
		MapAsCollection("Symbols", t => t.Symbols, (t, value) => t.Symbols = value);
	}
}
