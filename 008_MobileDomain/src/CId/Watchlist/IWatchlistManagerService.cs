/*
 * Edits user watchlists: it creates, removes and renames them, and adds, removes or reorders their
 * symbols.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.CId.Watchlist;

using Application.Ready;
using Connection.Promises;

public interface IWatchlistManagerService : IReadyStatusProvider, IDisposable
{
	/// <summary>
	/// Only creation returns a promise, and that promise carries the new model; the other edits
	/// return nothing.
	/// </summary>
	IPromise<ValuePromiseResult<IDynamicWatchlistModel>> CreateWatchlist(
		string watchListName, string immutableSimplifiedBrokerName, IEnumerable<string> symbols);

	void RemoveWatchlist(IDynamicWatchlistModel model);

	void RenameWatchlist(IDynamicWatchlistModel model, string newName);

	void AddSymbolToWatchlist(IDynamicWatchlistModel model, string symbol);

	void RemoveSymbolFromWatchlist(IDynamicWatchlistModel model, string symbol);

	/// <summary>
	/// The before and after moves place a symbol next to targetSymbol, with both named by string.
	/// </summary>
	void MoveSymbolInWatchlistBefore(IDynamicWatchlistModel model, string symbol, string targetSymbol);

	void MoveSymbolInWatchlistAfter(IDynamicWatchlistModel model, string symbol, string targetSymbol);
}
