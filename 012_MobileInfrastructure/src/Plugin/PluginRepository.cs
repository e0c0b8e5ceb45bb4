using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Plugin;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.Infrastructure.Plugin;

/// <summary>
/// The plugins the user has installed in this run, one per id; a plugin added again updates the one held. The user's
/// choices for each plugin (enabled, placements, order) live in the plugin's settings memento, so they persist. No
/// server list is asked for, so the repository is ready at once and an id it does not hold gives null.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IPluginRepository), typeof(PluginRepository))]
public sealed class PluginRepository : ReadyStatusProviderBase, IPluginRepository
{
    private readonly IRepositoryItemsCollection<IPluginInfo> _plugins;

    public PluginRepository(IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory,
        IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory)
    {
        _plugins = repositoryItemsCollectionFactory.Create<IPluginInfo>();
        // Follows each plugin's Updated, so a plugin the user disables leaves the enabled list.
        EnabledPlugins = filteredRepositoryItemsCollectionFactory.CreateUpdatable(_plugins, new EnabledPluginsFilter());
        InitializeIsReadyWithoutTriggeringEvents(true);
    }

    public IRepositoryItems<IPluginInfo> Plugins => _plugins;

    public IRepositoryItems<IPluginInfo> EnabledPlugins { get; }

    public void Add(IPluginInfo plugin)
    {
        var existing = _plugins.FirstOrDefault(p => p.Id == plugin.Id);
        if (existing != null)
        {
            existing.UpdateFrom(plugin);
            return;
        }

        _plugins.Add(plugin);
    }

    /// <summary>
    /// Removes the held plugin of the same id; its settings memento stays, so a reinstalled plugin keeps them.
    /// </summary>
    public void Remove(IPluginInfo plugin)
    {
        var existing = _plugins.FirstOrDefault(p => p.Id == plugin.Id);
        if (existing != null)
        {
            _plugins.Remove(existing);
        }
    }

    public Task<IPluginInfo?> GetOrLoadById(long id)
    {
        return Task.FromResult(_plugins.FirstOrDefault(p => p.Id == id));
    }
}
