/*
 * Ignores both the uri and the query and always opens the trade app with the find-and-add symbol
 * tree screen, so this parser never yields null.
 */
using System.Collections.Specialized;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Deeplinks;
using Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;
using Mobile.ViewModels.Services.Navigation;

#nullable enable
namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers
{
	public class SearchDeepLinkParser : SpecificPrefixDeepLinkParserBase
	{
		protected override Task<IBackStackConfiguration> ParseInternal(string uri,
			NameValueCollection _,
			IPublicCancellationToken __)
		{
			return Task.FromResult(BackStackConfigurationFactory.TradeApp
				.Create<FindAndAddSymbolTreeViewModel>());
		}
	}
}
