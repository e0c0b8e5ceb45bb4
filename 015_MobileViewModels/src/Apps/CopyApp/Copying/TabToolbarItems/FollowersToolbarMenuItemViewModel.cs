using System;
using System.Collections.Generic;
using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.TabToolbarItems;

/// <summary>
/// The copying tab's overflow menu. It holds no items yet (the email statements screen is not
/// written), and it is hidden while it has none.
/// </summary>
[Export(InstanceKind.Dependency, typeof(IFollowersToolbarMenuItemViewModel))]
public class FollowersToolbarMenuItemViewModel : ViewModel, IFollowersToolbarMenuItemViewModel
{
    public TabToolbarItemKind Kind => TabToolbarItemKind.Menu;

    public bool IsVisible => MenuItems.Count > 0;

    public IMobileCommand? Command => null;

    public string Title => string.Empty;

    public IReadOnlyCollection<IToolbarItemViewModel> MenuItems { get; } = Array.Empty<IToolbarItemViewModel>();
}
