/*
 * Asynchronously copies a watchlist into a dynamic one and can add extra symbols passed through
 * params.
 */
using System.Threading.Tasks;
using Mobile.Domain.CId.Watchlist;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

public interface IDuplicateWatchlistService
{
    Task<IDynamicWatchlistModel> DuplicateAsync(IWatchlistModel watchlistModel, params string[] additionalSymbols);
}
