/*
 * Has the same shape as the other full screen toolbar items: kind, visibility, command and title.
 * Bindings can follow them through property change notification, and whoever holds the item
 * disposes it.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Configuration;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Application;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.ToolbarItems
{
    public interface IMainPanelEnterFullScreenToolbarItemViewModel : INotifyPropertyChanged, IDisposable
    {
        TabToolbarItemKind Kind { get; }
        bool IsVisible { get; }
        IMobileCommand Command { get; }
        string Title { get; }
    }
}
