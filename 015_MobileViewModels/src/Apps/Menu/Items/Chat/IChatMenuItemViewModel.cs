/*
 * Chat menu item that adds visibility, a title and a nullable icon type to the base menu item
 * contract. Its read-only getters leave the values to the implementation.
 */
using System;
using System.ComponentModel;

using Mobile.ViewModels.Apps.Menu.Items;

namespace Mobile.ViewModels.Apps.Menu.Items.Chat;

using ViewModels;
using ViewModels.Apps.ChatApp;
using ViewModels.Commands;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Domain.Application.Configuration;
using Domain.Localization;
using Domain.Parameters;
using Domain.Services.App;
using LocalizedStrings;
using Mobile.ViewModels.ValueSources;
using Services;
using Services.Navigation;

public interface IChatMenuItemViewModel : IMenuItemViewModelBase
{
    bool IsVisible { get; }
    string Title { get; }
    MenuIconType? MenuIconType { get; }
}
