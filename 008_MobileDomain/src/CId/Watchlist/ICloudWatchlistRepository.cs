/*
 * Disposable, readiness-reporting store of cloud watchlists, with events for order changes and for
 * single watchlist updates.
 */
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.CId.Watchlist;

using Application.Ready;

public interface ICloudWatchlistRepository : IReadyStatusProviderExtended, IDisposable
{
	IRepositoryItems<IDynamicWatchlistModel> Watchlists { get; }

	event Action OrderChanged;

	event Action<IDynamicWatchlistModel> Updated;
}
