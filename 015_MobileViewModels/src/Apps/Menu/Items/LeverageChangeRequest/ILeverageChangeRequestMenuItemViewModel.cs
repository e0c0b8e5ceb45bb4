/*
 * Leverage change request menu item that adds visibility, a title and a nullable icon type to the
 * base menu item contract. These getters are read-only, so callers cannot set them through this
 * interface.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Leverage;
using Mobile.ViewModels.Services.Navigation;
using System.ComponentModel;

using Mobile.ViewModels.Apps.Menu.Items;

namespace Mobile.ViewModels.Apps.Menu.Items.LeverageChangeRequest
{
    public interface ILeverageChangeRequestMenuItemViewModel : IMenuItemViewModelBase
    {
        bool IsVisible { get; }
        string Title { get; }
        MenuIconType? MenuIconType { get; }
    }
}
