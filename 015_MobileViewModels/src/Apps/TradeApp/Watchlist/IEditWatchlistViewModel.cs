/*
 * Watchlist editor that keeps its symbol rows in a UI-thread collection. It has an add-symbols
 * command and a Move call that takes the drag and drop indexes.
 */
using System;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.Commands;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

public interface IEditWatchlistViewModel : INavigatableViewModel, IDisposable
{
    UIThreadCollection<IEditWatchlistSymbolViewModel> Items { get; }
    IAddSymbolsCommand AddSymbolsCommand { get; }

    void Move(int dragIndex, int dropIndex);
}
