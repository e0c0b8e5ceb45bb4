/*
 * Handles an internal plugin URL asynchronously under cancellation and returns a bool result.
 */
using Core.Tools.Cancellation;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.WebView.Plugins
{
    public interface IPluginInternalLinkHandler
    {
        Task<bool> Handle(string url, IPublicCancellationToken publicCancellationToken);
    }
}
