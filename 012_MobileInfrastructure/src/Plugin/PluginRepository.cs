using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Social;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Plugin;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.Infrastructure.Plugin;

/// <summary>
/// The plugins the user has, one per id; a plugin added again updates the one held. The user's choices for each plugin
/// (enabled, placements, order) live in the plugin's settings memento, so they persist. The list comes from the plugin
/// loader each time the cTrader ID connection becomes ready and when the user's algo access changes (a plugin got or
/// lost in the store); the repository is ready at once, and an id it does not hold is loaded by itself.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IPluginRepository), typeof(PluginRepository))]
public sealed class PluginRepository : ReadyStatusProviderBase, IPluginRepository
{
    private readonly IRepositoryItemsCollection<IPluginInfo> _plugins;
    private readonly IPluginLoader _pluginLoader;
    private readonly ISingularAsyncOperation _loadOperation;

    public PluginRepository(IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory,
        IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
        IPluginLoader pluginLoader, ICIdCommunicator cIdCommunicator, ISingularAsyncOperationFactory singularAsyncOperationFactory)
    {
        _pluginLoader = pluginLoader;
        _plugins = repositoryItemsCollectionFactory.Create<IPluginInfo>();
        // Follows each plugin's Updated, so a plugin the user disables leaves the enabled list.
        EnabledPlugins = filteredRepositoryItemsCollectionFactory.CreateUpdatable(_plugins, new EnabledPluginsFilter());
        InitializeIsReadyWithoutTriggeringEvents(true);

        _loadOperation = singularAsyncOperationFactory.Create(nameof(PluginRepository), _ => _pluginLoader.Load());
        _pluginLoader.Loaded += OnLoaded;
        cIdCommunicator.Ready += () => _loadOperation.Start();
        cIdCommunicator.RegisterCallback<ProtoSLAlgoAccessChangeEvent>((_, _) => _loadOperation.Start());
        if (cIdCommunicator.IsReady)
            _loadOperation.Start();
    }

    /// <summary>
    /// Holds the loaded plugins: new ones are added, held ones updated, and those the user no longer has removed.
    /// </summary>
    private void OnLoaded()
    {
        var loaded = _pluginLoader.PluginInfos;
        foreach (var plugin in _plugins.Where(p => loaded.All(l => l.Id != p.Id)).ToArray())
            _plugins.Remove(plugin);
        foreach (var plugin in loaded)
            Add(plugin);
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

    public async Task<IPluginInfo?> GetOrLoadById(long id)
    {
        return _plugins.FirstOrDefault(p => p.Id == id) ?? await _pluginLoader.LoadById(id);
    }
}
