/*
 * Exposes a read-only collection of toolbar item view models, and its owner must dispose it when
 * done.
 */
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

public interface IWatchlistTabViewModelToolbarItemsProvider : IDisposable
{
    IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
}
