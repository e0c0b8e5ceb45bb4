/*
 * Settings menu item that exposes visibility, a title, a nullable icon type, a culture name and a
 * red circle flag. IMenuViewModel also has a flag named ShowRedCircle.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.LocalizedStrings;
using Mobile.Domain.Application.ApplicationVersion;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Settings;
using System.ComponentModel;

using Mobile.ViewModels.Apps.Menu.Items;

namespace Mobile.ViewModels.Apps.Menu.Items.Settings
{
    public interface ISettingsMenuItemViewModel : IMenuItemViewModelBase
    {
        string CultureName { get; }
        bool ShowRedCircle { get; }
        bool IsVisible { get; }
        string Title { get; }
        MenuIconType? MenuIconType { get; }
    }
}
