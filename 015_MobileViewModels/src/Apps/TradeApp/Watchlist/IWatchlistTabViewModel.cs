/*
 * Watchlist tab that combines the symbol list with the header view model and owns an action
 * button.
 */
using System;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.ActionButton;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

public interface IWatchlistTabViewModel : ITabViewModel, IDisposable, IActionButtonOwner
{
    IWatchlistSymbolListViewModel WatchlistSymbolList { get; }
    IWatchlistHeaderViewModel HeaderViewModel { get; }
}
