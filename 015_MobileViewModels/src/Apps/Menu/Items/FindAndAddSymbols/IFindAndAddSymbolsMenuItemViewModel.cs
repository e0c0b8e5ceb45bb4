/*
 * Find-and-add-symbols menu item, described by visibility, a title and a nullable icon type.
 * Unlike most menu items here, it does not extend the shared menu item base and brings only change
 * notification and disposal.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Localization;
using Mobile.Domain.Services.Apps;
using Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Navigation;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Menu.Items.FindAndAddSymbols
{
    public interface IFindAndAddSymbolsMenuItemViewModel : INotifyPropertyChanged, IDisposable
    {
        bool IsVisible { get; }
        string Title { get; }
        MenuIconType? MenuIconType { get; }
    }
}
