/*
 * Gives the stop-copying action menu item its own type. It is an empty interface that inherits
 * every member from IActionMenuItemViewModel.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.StopCopying;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ActionMenu;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu.MenuItems
{
    public interface IStopCopyingMenuItemViewModel : IActionMenuItemViewModel
    {
    }
}
