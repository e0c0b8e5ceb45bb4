/*
 * Disposable list of watchlist symbol rows in a UI-thread collection, with a loading flag and a
 * loaded-once flag.
 */
using System;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

public interface IWatchlistSymbolListViewModel : IDisposable
{
    UIThreadCollection<IWatchlistSymbolViewModelBase> Items { get; }
    bool IsLoading { get; }
    bool RepositoryServerDataLoadedOnce { get; }
}
