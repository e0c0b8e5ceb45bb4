/*
 * Deletes a plugin asynchronously, taking a cancellation token and returning the server's result.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Connection.Promises;

namespace Mobile.Domain.Plugin
{
    public interface IPluginDeleteService
    {
        Task<ServerResult> DeletePluginAsync(IPluginInfo pluginInfo, IPublicCancellationToken cancellationToken);
    }
}
