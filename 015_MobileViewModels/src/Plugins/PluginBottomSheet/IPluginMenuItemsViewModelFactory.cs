/*
 * Builds the context menu items for a given plugin info.
 */
using System.Collections.Generic;
using Mobile.Domain.Plugin;
using Mobile.ViewModels.Controls.ContextMenu;

namespace Mobile.ViewModels.Plugins.PluginBottomSheet;

public interface IPluginMenuItemsViewModelFactory
{
    IReadOnlyList<IContextMenuItemViewModel> CreateMenuItems(IPluginInfo pluginInfo);
}
