using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Plugin;

namespace Mobile.Infrastructure.Plugin;

/// <summary>
/// The installed plugins are held by the plugin repository on the device, so deleting one removes it there; nothing is
/// asked of a server, and a cancelled call removes nothing.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IPluginDeleteService))]
public class PluginDeleteService : IPluginDeleteService
{
    private readonly PluginRepository _pluginRepository;

    public PluginDeleteService(PluginRepository pluginRepository)
    {
        _pluginRepository = pluginRepository;
    }

    public Task<ServerResult> DeletePluginAsync(IPluginInfo pluginInfo, IPublicCancellationToken cancellationToken)
    {
        if (cancellationToken.IsCanceled)
        {
            return Task.FromResult(new ServerResult(new Error("Canceled")));
        }

        _pluginRepository.Remove(pluginInfo);
        return Task.FromResult(ServerResult.Success);
    }
}
