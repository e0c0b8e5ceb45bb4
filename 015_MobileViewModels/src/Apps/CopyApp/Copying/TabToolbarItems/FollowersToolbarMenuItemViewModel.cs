/*
 * The copying tab's overflow menu item. The menu holds one new e-mail statements item per
 * instance, owns that item and disposes it together with itself. The item has no command of its
 * own and acts only through its menu items.
 */
using System;
using System.Collections.Generic;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.TabToolbarItems;

/// <summary>
/// The copying tab's overflow menu: the e-mail statements page.
/// </summary>
[Export(InstanceKind.Dependency, typeof(IFollowersToolbarMenuItemViewModel))]
public class FollowersToolbarMenuItemViewModel : ViewModel, IFollowersToolbarMenuItemViewModel
{
    public FollowersToolbarMenuItemViewModel(Func<EmailStatementsToolbarItemViewModel> emailStatementsToolbarItemViewModelFactory)
    {
        // The factory yields a new item for this menu, which is why Dispose disposes it.
        MenuItems = new IToolbarItemViewModel[] { emailStatementsToolbarItemViewModelFactory() };
    }

    public TabToolbarItemKind Kind => TabToolbarItemKind.Menu;

    /// <summary>
    /// Always true here, since the array holds exactly one item.
    /// </summary>
    public bool IsVisible => MenuItems.Count > 0;

    /// <summary>
    /// Null because the item acts only through MenuItems.
    /// </summary>
    public IMobileCommand? Command => null;

    public string Title => string.Empty;

    public IReadOnlyCollection<IToolbarItemViewModel> MenuItems { get; }

    public override void Dispose()
    {
        MenuItems.DisposeAll();
        base.Dispose();
    }
}
