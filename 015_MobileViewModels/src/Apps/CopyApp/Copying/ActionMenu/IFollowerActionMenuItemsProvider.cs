/*
 * Disposable provider of the action menu items for a follower.
 */
using System;
using Mobile.ViewModels.Controls.ActionMenu;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu;

public interface IFollowerActionMenuItemsProvider : IDisposable
{
    IActionMenuItemViewModel[] MenuItems { get; }
}
