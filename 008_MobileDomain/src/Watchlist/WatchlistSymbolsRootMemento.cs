/*
 * Top of the persisted watchlist tree, holding symbol data keyed by broker name and then
 * environment.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Watchlist;

public class WatchlistSymbolsRootMemento : IRootMemento, IStorableMemento
{
	public Dictionary<string, WatchlistSymbolsPerBrokerMemento> SymbolsPerBroker { get; set; } = new Dictionary<string, WatchlistSymbolsPerBrokerMemento>();
}
