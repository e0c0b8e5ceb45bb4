/*
 * Parses deal/<digits> links into a two-screen back stack: the trade app on its History tab, with
 * deal details above it. Links that do not contain the pattern resolve to null. The query and
 * token are unused.
 */
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

public sealed class DealLinkParser : SpecificPrefixDeepLinkParserBase
{
    public const string Prefix = "deal";

    private const string RegexIdToken = "RegexIdToken";

    /// <summary>
    /// The pattern is unanchored, so deal/ may appear anywhere in the uri, and the id group can be
    /// empty.
    /// </summary>
    private readonly Regex _regex = new("deal/(?<RegexIdToken>\\d*)", RegexOptions.Compiled);

    protected override Task<IBackStackConfiguration?> ParseInternal(
        string uri,
        NameValueCollection _,
        IPublicCancellationToken __)
    {
        var m = _regex.Match(uri);

        if (!m.Success)
        {
            return GetNullTaskResult();
        }

        return Task.FromResult(
            TryParseCreatePriceAlertDeepLink(uri));
    }

    private IBackStackConfiguration? TryParseCreatePriceAlertDeepLink(
        string uri)
    {
        var m = _regex.Match(uri);

        if (!m.Success)
        {
            return null;
        }

        return ComposeDealInfoLink(m.Groups[RegexIdToken].Value);
    }

    private static Task<IBackStackConfiguration?> GetNullTaskResult()
    {
        return Task.FromResult<IBackStackConfiguration?>(null);
    }

    /// <summary>
    /// An empty id leaves DealId unset, so deal/ still opens deal details with default parameters,
    /// while deal/123 sets DealId to 123. The trade app item is listed first, so the deal details
    /// screen sits above the History tab in the configuration.
    /// </summary>
    private static IBackStackConfiguration ComposeDealInfoLink(string dealId)
    {
        var dealDetailsViewModelParameters = new DealDetailsViewModelParameters();

        if (dealId.HasChars())
        {
            dealDetailsViewModelParameters.DealId = long.Parse(dealId);
        }

        return new BackStackConfiguration(
            new BackStackConfigurationItem(
                typeof(TradeAppViewModel),
                new TradeAppViewModelParameters
                {
                    DesiredTabKind = TradeTabs.History
                }),
            new BackStackConfigurationItem(
                typeof(DealDetailsViewModel),
                dealDetailsViewModelParameters)
        );
    }
}
