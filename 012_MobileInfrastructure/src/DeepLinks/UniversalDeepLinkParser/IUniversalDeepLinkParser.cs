/*
 * Declares asynchronous, cancellable parsing of any link string into IBackStackConfiguration, with
 * no prefix or pre-split query parameters passed in.
 */
using System.Threading.Tasks;
using Mobile.ViewModels.Services.Navigation;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.DeepLinks.UniversalDeepLinkParser
{
    public interface IUniversalDeepLinkParser
    {
        Task<IBackStackConfiguration> ParseAsync(string link, IPublicCancellationToken publicCancellationToken);
    }
}
