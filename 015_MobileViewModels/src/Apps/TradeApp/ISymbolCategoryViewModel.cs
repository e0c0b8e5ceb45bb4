/*
 * Same shape as the asset class group: a disposable, expandable, named group of symbols with items
 * for display.
 */
using Mobile.ViewModels.Apps.TradeApp.Watchlist.AddSymbols;

namespace Mobile.ViewModels.Apps.TradeApp;

public interface ISymbolCategoryViewModel : IExpandableSymbolsViewModelGroup, IDisposable
{
    IEnumerable<object> Items { get; }
    string Name { get; }
}
