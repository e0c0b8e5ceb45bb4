/*
 * Creates an includable symbol view model from a symbol name and the name of the asset class it is
 * listed under.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Analytic;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Watchlist;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;

namespace Mobile.ViewModels.Apps.TradeApp;

public interface IIncludableSymbolViewModelFactory
{
	IIncludableSymbolViewModel Create(string symbolName, string assetClassName);
}
