/*
 * Creates the plugin bottom sheet's context menu, a settings item followed by a report item, both
 * bound to the given plugin. Each call builds new items. PluginBottomSheetViewModel disposes the
 * items it receives from this factory.
 */
using Core.Container;
using Mobile.Domain.Plugin;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ContextMenu;
using Mobile.ViewModels.Services.Navigation;
using System.Collections.Generic;

namespace Mobile.ViewModels.Plugins.PluginBottomSheet;

[Export(InstanceKind.SingleInstance, typeof(IPluginMenuItemsViewModelFactory))]
public class PluginMenuItemsViewModelFactory(
    IMobileRelayCommandFactory mobileRelayCommandFactory,
    INavigationService navigationService
    ) : IPluginMenuItemsViewModelFactory

{
    public IReadOnlyList<IContextMenuItemViewModel> CreateMenuItems(
        IPluginInfo pluginInfo)
    {
        // List order is the order the items are shown in: settings first, then report.
        return [
            new SettingsPluginMenuItemViewModel(navigationService, mobileRelayCommandFactory, pluginInfo),
            new ReportPluginMenuItemViewModel(mobileRelayCommandFactory, navigationService, pluginInfo)
        ];
    }
}
