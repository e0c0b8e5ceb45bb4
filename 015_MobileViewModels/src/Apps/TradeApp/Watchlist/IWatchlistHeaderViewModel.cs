/*
 * Watchlist header with commands to add or edit symbols and to create or select a watchlist. It
 * exposes the watchlists and a settable, possibly null selection, and it notifies changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Core.Binding.Core;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.Commands;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

public interface IWatchlistHeaderViewModel : INotifyPropertyChanged, IDisposable
{
    IAddSymbolsCommand AddSymbolsCommand { get; }
    IEditSymbolsCommand EditSymbolsCommand { get; }
    IMobileCommand CreateWatchlistCommand { get; }

    IEnumerable<IWatchlistViewModel> Watchlists { get; }
    IWatchlistViewModel? SelectedWatchlist { get; set; }
    IMobileCommand SelectWatchlistCommand { get; }
}
