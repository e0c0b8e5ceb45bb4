/*
 * Callback that receives a key when symbols change.
 */
namespace Mobile.Domain.CId.Watchlist;

public interface ISymbolsChangedEventListener
{
	void OnSymbolsChanged(string key);
}
