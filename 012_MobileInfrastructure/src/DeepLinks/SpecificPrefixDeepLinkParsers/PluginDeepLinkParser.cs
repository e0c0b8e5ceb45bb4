/*
 * Turns a plugin deep link into a back stack that opens a plugin either in a bottom sheet or
 * embedded in the symbol overview. The path must end at plugin, while the plugin id and placement
 * come from the query parameters. The id must parse as a long and the placement must equal one of
 * three constants, otherwise the result is null. Each placement yields a fixed stack with the
 * trade app listed first, and the work is synchronous, ignoring the cancellation token.
 */
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using Core.Tools.Cancellation;
using Mobile.Domain.Plugin;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Plugins.PluginBottomSheet;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

public sealed partial class PluginDeepLinkParser : SpecificPrefixDeepLinkParserBase
{
    public const string Prefix = "plugin";
    public const string IdParameterName = "id";
    public const string PlacementParameterName = "placement";
    public const string TradeTabsPlacementString = "TRADE_TAB_BOTTOM_SHEET";
    public const string SymbolOverviewTabsPlacementString = "SYMBOL_OVERVIEW_BOTTOM_SHEET";
    public const string SymbolOverviewEmbeddedPlacementString = "SYMBOL_OVERVIEW_NATIVE_BLOCK";

    private readonly Regex _regex = MyRegex();

    protected override Task<IBackStackConfiguration?> ParseInternal(
        string uri,
        NameValueCollection queryParameters,
        IPublicCancellationToken __)
    {
        IBackStackConfiguration? backStackConfiguration = TryParseDeepLink(uri, queryParameters);

        return Task.FromResult(backStackConfiguration);
    }

    private IBackStackConfiguration? TryParseDeepLink(
        string uri,
        NameValueCollection queryParameters)
    {
        Match match = _regex.Match(uri);
        if (!match.Success)
        {
            return null;
        }

        // NameValueCollection returns null for a missing key, which long.TryParse rejects. If a
        // key holds several values the indexer joins them with commas, so id values 1 and 2 become
        // 1,2 and also fail.
        string? idParameterValue = queryParameters[IdParameterName];
        string? placementParameterValue = queryParameters[PlacementParameterName];

        bool isParameterValueLongNumber = long.TryParse(idParameterValue, out long id);
        if (!isParameterValueLongNumber)
        {
            return null;
        }

        // Placement matching is exact and case-sensitive: trade_tab_bottom_sheet, a missing
        // placement, or any other text falls to default and returns null.
        switch (placementParameterValue)
        {
            case TradeTabsPlacementString:
                return new BackStackConfiguration([
                    new BackStackConfigurationItem(
                        typeof(ITradeAppViewModel),
                        new TradeAppViewModelParameters()
                    ),
                    new BackStackConfigurationItem(
                        typeof(IPluginBottomSheetViewModel),
                        new PluginBottomSheetParameters(id, PluginPlacement.TradeTabBottomSheet, null)
                    )
                ]);
            // Three items: the trade app, the symbol overview for EURUSD, and the plugin bottom
            // sheet given the same symbol name and the parsed id.
            case SymbolOverviewTabsPlacementString:
                return new BackStackConfiguration([
                    new BackStackConfigurationItem(
                        typeof(ITradeAppViewModel),
                        new TradeAppViewModelParameters()
                    ),
                    new BackStackConfigurationItem(
                        typeof(ISymbolOverviewViewModel),
                        new SymbolOverviewViewModelParameters { SymbolName = "EURUSD" }
                    ),
                    new BackStackConfigurationItem(
                        typeof(IPluginBottomSheetViewModel),
                        new PluginBottomSheetParameters(id, PluginPlacement.SymbolOverviewBottomSheet, "EURUSD")
                    )
                ]);
            // Here no bottom sheet is pushed; the plugin id travels in the symbol overview
            // parameters instead, giving a two-item stack.
            case SymbolOverviewEmbeddedPlacementString:
                return new BackStackConfiguration([
                    new BackStackConfigurationItem(
                        typeof(ITradeAppViewModel),
                        new TradeAppViewModelParameters()
                    ),
                    new BackStackConfigurationItem(
                        typeof(ISymbolOverviewViewModel),
                        new SymbolOverviewViewModelParameters { SymbolName = "EURUSD", PluginId = id }
                    )
                ]);
            default:
                return null;
        }
    }

    /// <summary>
    /// Built at compile time by the regex source generator, which MyRegex exposes; the pattern has
    /// no start anchor.
    /// </summary>
    [GeneratedRegex($"{Prefix}/?$", RegexOptions.Compiled)]
    private static partial Regex MyRegex();
}
