/*
 * Declares asynchronous, cancellable parsing into IBackStackConfiguration. It takes the URL
 * together with its query parameters already split into a NameValueCollection, which can hold
 * several values per key.
 */
using System.Collections.Specialized;
using System.Threading.Tasks;
using Mobile.ViewModels.Services.Navigation;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers
{
    public interface ISpecificPrefixDeepLinkParser
    {
        Task<IBackStackConfiguration> Parse(string url, NameValueCollection queryParameters, IPublicCancellationToken publicCancellationToken);
    }
}
