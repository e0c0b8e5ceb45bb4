/*
 * Builds plugin button view models; the placement argument is optional and defaults to null when
 * omitted.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Plugin;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

public interface IPluginButtonViewModelFactory
{
    IPluginButtonViewModel Create(IPluginInfo info, ISymbolContext symbolContext, PluginPlacement? pluginPlacement = null);
}
