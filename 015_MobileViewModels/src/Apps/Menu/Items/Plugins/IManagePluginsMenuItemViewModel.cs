/*
 * Manage plugins menu item that adds visibility, a title and a nullable icon type to the base menu
 * item contract. All three are read-only through this interface.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.LocalizedStrings;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Plugins.ManagePlugins;
using Mobile.ViewModels.Services.Navigation;
using System.ComponentModel;

using Mobile.ViewModels.Apps.Menu.Items;

namespace Mobile.ViewModels.Apps.Menu.Items.Plugins
{
    public interface IManagePluginsMenuItemViewModel : IMenuItemViewModelBase
    {
        bool IsVisible { get; }
        string Title { get; }
        MenuIconType? MenuIconType { get; }
    }
}
