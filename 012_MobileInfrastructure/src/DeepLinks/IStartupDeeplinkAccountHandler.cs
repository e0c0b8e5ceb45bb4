/*
 * Declares asynchronous, cancellable handling of a link that returns a plain Task with no result.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.DeepLinks
{
    public interface IStartupDeeplinkAccountHandler
    {
        Task HandleAsync(string link, IPublicCancellationToken cancellationToken);
    }
}
