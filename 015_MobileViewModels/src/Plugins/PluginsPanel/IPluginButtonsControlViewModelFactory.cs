/*
 * Creates a plugin buttons panel view model for one placement and one symbol context, given a
 * repository filter over plugin infos.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Plugin;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

public interface IPluginButtonsControlViewModelFactory
{
    IPluginButtonsControlViewModel Create(IRepositoryItemsFilter<IPluginInfo> filter, PluginPlacement pluginPlacement, ISymbolContext symbolContext);
}
