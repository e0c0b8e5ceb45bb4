/*
 * Tabbed page that adds a plugin buttons control, its visibility flag and an alerts panel.
 */
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Plugins.PluginsPanel;

namespace Mobile.ViewModels.Base.Tabs;

public interface ITabbedPageWithPluginsViewModel : ITabbedPageViewModel
{
    IPluginButtonsControlViewModel PluginButtonsControl { get; }
    IAlertsPanelViewModel Alerts { get; }
    bool IsPluginButtonsControlVisible { get; }
}
