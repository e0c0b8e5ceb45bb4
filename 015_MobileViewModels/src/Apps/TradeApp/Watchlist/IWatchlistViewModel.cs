/*
 * One watchlist entry: its name and key, the underlying model, editable and removable flags, and
 * edit and remove commands.
 */
using System;
using Core.Binding.Core;
using Mobile.Domain.CId.Watchlist;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

public interface IWatchlistViewModel : IDisposable
{
    string Name { get; }
    bool IsEditable { get; }
    bool IsRemovable { get; }
    IMobileCommand RemoveWatchlistCommand { get; }

    string Key { get; }
    IWatchlistModel Model { get; }
    IMobileCommand EditWatchlistCommand { get; }
}
