/*
 * Declares asynchronous, cancellable handling of a link string that yields an
 * IBackStackConfiguration.
 */
using System.Threading.Tasks;
using Mobile.ViewModels.Services.Navigation;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.DeepLinks
{
    public interface IInvitePlatformDeepLinkHandler
    {
        Task<IBackStackConfiguration> HandleAsync(string link, IPublicCancellationToken publicCancellationToken);
    }
}
