/*
 * Holds all plugins and the enabled subset, accepts added plugins, and gets or loads a plugin by
 * id, which may be null.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Collections;
using System.Threading.Tasks;

namespace Mobile.Domain.Plugin
{
    public interface IPluginRepository : IReadyStatusProviderExtended
    {
        IRepositoryItems<IPluginInfo> Plugins { get; }

        IRepositoryItems<IPluginInfo> EnabledPlugins { get; }

        void Add(IPluginInfo plugin);

        Task<IPluginInfo?> GetOrLoadById(long id);
    }
}
