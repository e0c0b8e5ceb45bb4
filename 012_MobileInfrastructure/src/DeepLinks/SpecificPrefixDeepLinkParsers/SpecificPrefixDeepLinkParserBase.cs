/*
 * Base for per-prefix parsers. Parse awaits the subclass's ParseInternal and turns a null result
 * into InvalidDeepLinkException carrying the url. Subclasses therefore report a link they cannot
 * handle by returning null rather than throwing.
 */
using System.Collections.Specialized;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Deeplinks;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers
{
	public abstract class SpecificPrefixDeepLinkParserBase : ISpecificPrefixDeepLinkParser
	{
		protected abstract Task<IBackStackConfiguration> ParseInternal(string uri,
			NameValueCollection queryParameters,
			IPublicCancellationToken publicCancellationToken);

		public async Task<IBackStackConfiguration> Parse(string url,
			NameValueCollection queryParameters,
			IPublicCancellationToken publicCancellationToken)
		{
			var configuration = await ParseInternal(url, queryParameters, publicCancellationToken);

			if (configuration is null)
			{
				throw new InvalidDeepLinkException(url);
			}

			return configuration;
		}
	}
}
