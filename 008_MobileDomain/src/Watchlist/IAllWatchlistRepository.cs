/*
 * Exposes all watchlists as an enumerable that also raises Reset.
 */
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Domain.Watchlist
{
    public interface IAllWatchlistRepository
    { 
        IResettableRepositoryItems<IWatchlistModel> Items { get; }
    }
}
