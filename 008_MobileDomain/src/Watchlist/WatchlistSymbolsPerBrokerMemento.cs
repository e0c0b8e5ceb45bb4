/*
 * Holds one broker's watchlist symbol lists keyed by environment name, starting empty.
 */
namespace Mobile.Domain.Watchlist;

public class WatchlistSymbolsPerBrokerMemento
{
	public Dictionary<string, WatchlistSymbolsPerEnvironmentMemento> SymbolsPerEnvironment { get; set; } = new Dictionary<string, WatchlistSymbolsPerEnvironmentMemento>();
}
