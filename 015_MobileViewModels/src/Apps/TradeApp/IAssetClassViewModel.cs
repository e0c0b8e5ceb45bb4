/*
 * A disposable, expandable group of symbols for an asset class, with a name and display items of
 * any type.
 */
using Mobile.ViewModels.Apps.TradeApp.Watchlist.AddSymbols;

namespace Mobile.ViewModels.Apps.TradeApp;

public interface IAssetClassViewModel : IExpandableSymbolsViewModelGroup, IDisposable
{
    IEnumerable<object> Items { get; }
    string Name { get; }
}
