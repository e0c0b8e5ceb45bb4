/*
 * Account menu item that adds visibility, a title, a nullable icon type and a nullable additional
 * icon type to the base menu item contract. All of them are read-only.
 */
using System;
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Apps.Menu.Items.Commands.Elronex;
using Mobile.ViewModels.Services.Navigation;
using System.ComponentModel;

using Mobile.ViewModels.Apps.Menu.Items;

namespace Mobile.ViewModels.Apps.Menu.Items.NewAccount
{
    public interface IMyElronexMenuItemViewModel : IMenuItemViewModelBase
    {
        bool IsVisible { get; }
        string Title { get; }
        MenuIconType? MenuIconType { get; }
        MenuAdditionalIconType? MenuAdditionalIconType { get; }
    }
}
