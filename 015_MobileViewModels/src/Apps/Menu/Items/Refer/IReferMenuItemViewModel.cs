/*
 * Refer menu item with visibility, a title and a nullable icon type on top of the base menu item
 * contract. All three are read-only here, so the implementation alone decides their values.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.LocalizedStrings;
using Mobile.Domain.Account;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ActionBar;
using Mobile.ViewModels.PartnerProgram.PartnerCenter.ReferTab;
using Mobile.ViewModels.PartnerProgram.SimpleShare;
using Mobile.ViewModels.Services.Navigation;
using Mobile.Domain.ValueSources;
using System.ComponentModel;

using Mobile.ViewModels.Apps.Menu.Items;

namespace Mobile.ViewModels.Apps.Menu.Items.Refer
{
    public interface IReferMenuItemViewModel : IMenuItemViewModelBase
    {
        bool IsVisible { get; }
        string Title { get; }
        MenuIconType? MenuIconType { get; }
    }
}
