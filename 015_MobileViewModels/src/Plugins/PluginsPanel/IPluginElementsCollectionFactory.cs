namespace Mobile.ViewModels.Plugins.PluginsPanel;

public interface IPluginElementsCollectionFactory
{
    /// <summary>
    /// Creates the extra add-plugin entry that sits alongside the plugin buttons.
    /// </summary>
    IAddPluginButtonViewModel CreateAddPluginButton();
}
