/*
 * Follow-us menu item that adds visibility, a title, a nullable icon type and a culture name to
 * the base menu item contract. All of these are read-only here.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.FollowUs;
using Mobile.ViewModels.Services.Navigation;
using System.ComponentModel;

using Mobile.ViewModels.Apps.Menu.Items;

namespace Mobile.ViewModels.Apps.Menu.Items.FollowUs
{
    public interface IFollowUsMenuItemViewModel : IMenuItemViewModelBase
    {
        string CultureName { get; }
        bool IsVisible { get; }
        string Title { get; }
        MenuIconType? MenuIconType { get; }
    }
}
