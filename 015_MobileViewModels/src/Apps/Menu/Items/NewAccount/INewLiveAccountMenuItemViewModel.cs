/*
 * New live account menu item with visibility, a title and nullable main and additional icon types.
 * Like the demo item, it does not extend the shared menu item base.
 */
using System;
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.CreateAccount.Live;
using Mobile.ViewModels.Services.Navigation;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Menu.Items.NewAccount
{
    public interface INewLiveAccountMenuItemViewModel : INotifyPropertyChanged, IDisposable
    {
        bool IsVisible { get; }
        string Title { get; }
        MenuIconType? MenuIconType { get; }
        MenuAdditionalIconType? MenuAdditionalIconType { get; }
    }
}
