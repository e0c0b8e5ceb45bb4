/*
 * Holds the watchlist symbol mementos for one broker environment in list order.
 */
namespace Mobile.Domain.Watchlist;

public class WatchlistSymbolsPerEnvironmentMemento
{
	public List<WatchlistSymbolMemento> Symbols { get; set; } = new List<WatchlistSymbolMemento>();
}
