/*
 * Exposes one watchlist model, with extended readiness reporting.
 */
namespace Mobile.Domain.CId.Watchlist;

using Application.Ready;

public interface IPopularMarketsWatchlistRepository : IReadyStatusProviderExtended
{
	IWatchlistModel WatchlistModel { get; }
}
