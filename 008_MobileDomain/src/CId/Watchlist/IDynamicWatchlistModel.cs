/*
 * Watchlist with a sort position, an id and a version number.
 */
namespace Mobile.Domain.CId.Watchlist;

public interface IDynamicWatchlistModel : IWatchlistModel
{
	int SortOrder { get; }

	long Id { get; }

	long Version { get; }
}
