/*
 * Fetches icon bytes by URI as a ValueTask, and the result may be null.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Plugin
{
    public interface IPluginIconRepository
    {
        ValueTask<byte[]?> GetImageAsync(string uri, IPublicCancellationToken cancellationToken);
    }
}
