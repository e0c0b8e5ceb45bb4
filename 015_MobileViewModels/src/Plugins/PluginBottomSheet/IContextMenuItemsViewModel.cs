/*
 * Exposes a read-only list of context menu item view models.
 */
using System.Collections.Generic;
using Mobile.ViewModels.Controls.ContextMenu;

namespace Mobile.ViewModels.Plugins.PluginBottomSheet
{
    public interface IContextMenuItemsViewModel
    {
        IReadOnlyList<IContextMenuItemViewModel> MenuItems { get; }        
    }
}
