using Mobile.Domain.Repositories.Collections;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

public interface IPluginElementsCollectionFactory
{
    /// <summary>
    /// Creates the extra add-plugin entry that sits alongside the plugin buttons.
    /// </summary>
    IAddPluginButtonViewModel CreateAddPluginButton();

    /// <summary>
    /// A collection with the single entry that stands for the add-plugin button in a list of plugins.
    /// </summary>
    IRepositoryItems<object> CreateAddPluginButtonCollection();
}
