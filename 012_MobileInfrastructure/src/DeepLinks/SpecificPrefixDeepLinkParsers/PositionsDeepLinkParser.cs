/*
 * Parses positions deep links. A positions/<digits>/modify path opens the modify position screen
 * over the trade app's positions tab, and the bare positions path opens just that tab. The modify
 * check runs first and each Try method returns null on failure, so an unrecognized path yields
 * null. Parsing is synchronous and ignores the query and the token.
 */
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

public sealed class PositionsDeepLinkParser : SpecificPrefixDeepLinkParserBase
{
    public const string Prefix = "positions";

    private const string RegexIdToken = nameof(RegexIdToken);

    private readonly Regex _mainPositionsTabDeepLinkRegex = new Regex($"{Prefix}/?$");

    /// <summary>
    /// The id group allows zero digits and the pattern has no end anchor, so positions//modify
    /// still matches with an empty id.
    /// </summary>
    private readonly Regex _modifyPositionDeepLinkRegex =
        new Regex($"{Prefix}/(?<{RegexIdToken}>\\d*)/modify"); // positions/positionId/modify

    protected override Task<IBackStackConfiguration?> ParseInternal(
        string uri,
        NameValueCollection queryParameters,
        IPublicCancellationToken __)
    {
        IBackStackConfiguration? backStackConfiguration =
            TryParseModifyPositionDeepLink(uri)
            ?? TryParseMainPositionsTabDeepLink(uri);

        return Task.FromResult(backStackConfiguration);
    }

    private IBackStackConfiguration? TryParseModifyPositionDeepLink(string uri)
    {
        Match match = _modifyPositionDeepLinkRegex.Match(uri);
        if (!match.Success)
        {
            return null;
        }

        string positionId = match.Groups[RegexIdToken].Value;
        return ComposeModifyPositionLink(positionId);
    }

    private IBackStackConfiguration? TryParseMainPositionsTabDeepLink(string uri)
    {
        bool isMainPositionsDeepLink = _mainPositionsTabDeepLinkRegex.IsMatch(uri);
        if (!isMainPositionsDeepLink)
        {
            return null;
        }

        return ComposeMainPositionsTabLink();
    }

    private static IBackStackConfiguration ComposeMainPositionsTabLink() =>
        BackStackConfigurationFactory.TradeApp.Create(
            new TradeAppViewModelParameters { DesiredTabKind = TradeTabs.Positions });

    private IBackStackConfiguration ComposeModifyPositionLink(string? positionId)
    {
        ModifyPositionTabbedViewModelParameters modifyOrderTabbedViewModelParameters = new();

        // Ids that are empty or overflow long leave PositionId and DesiredTabKind at their
        // defaults, yet the stack is still built. For positions/12/modify the id becomes 12 and
        // the TpAndSl tab is requested, while twenty nines fit \d* but fail long.TryParse.
        if (positionId.HasChars() && long.TryParse(positionId, out long positionIdLong))
        {
            modifyOrderTabbedViewModelParameters.PositionId = positionIdLong;
            modifyOrderTabbedViewModelParameters.DesiredTabKind = ModifyPositionTabs.TpAndSl;
        }

        // Two items, listed trade app first on its positions tab, then the modify screen with the
        // parameters above.
        return new BackStackConfiguration(new[]
        {
            new BackStackConfigurationItem(typeof(TradeAppViewModel), new TradeAppViewModelParameters
            {
                DesiredTabKind = TradeTabs.Positions
            }),

            new BackStackConfigurationItem(typeof(ModifyPositionTabbedViewModel),
                modifyOrderTabbedViewModelParameters)
        });
    }
}
