/*
 * Server calls for cloud watchlists and their ordering. Reads are scoped by a simplified broker
 * name, and every call returns a promise of a server result.
 */
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;

namespace Mobile.Domain.CId.Watchlist;

using Application.Ready;

public interface ICloudWatchlistService : IReadyStatusProvider
{
	IPromise<ServerResult<IList<CIdCloudWatchlistOrder>>> GetAllWatchListsOrder(string immutableSimplifiedBrokerName);

	IPromise<ServerResult<IList<CIdCloudWatchlist>>> GetAllWatchLists(string immutableSimplifiedBrokerName);

	/// <summary>
	/// Creates and updates yield a CIdCloudObjectVersion for the stored object.
	/// </summary>
	IPromise<ServerResult<CIdCloudObjectVersion>> CreateWatchList(CIdCloudWatchlist watchlist);

	IPromise<ServerResult<CIdCloudObjectVersion>> CreateWatchListOrder(CIdCloudWatchlistOrder watchlistOrder);

	IPromise<ServerResult<CIdCloudObjectVersion>> UpdateWatchList(CIdCloudWatchlist watchlist);

	IPromise<ServerResult<CIdCloudObjectVersion>> UpdateWatchListOrder(CIdCloudWatchlistOrder watchlistOrder);

	/// <summary>
	/// Removals take only the base CIdCloudObject and yield a plain result with no version.
	/// </summary>
	IPromise<ServerResult> RemoveWatchListOrder(CIdCloudObject watchlistOrder);

	IPromise<ServerResult> RemoveWatchList(CIdCloudObject watchlist);
}
