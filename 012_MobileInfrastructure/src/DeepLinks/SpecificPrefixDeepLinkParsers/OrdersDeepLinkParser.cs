/*
 * Parses orders deep links into trade app back stacks. The bare orders path opens the orders tab,
 * and the create-market-order, create-stop-order and create-limit-order paths open the order
 * creation screen on the matching tab, optionally for a symbol taken from the rest of the path.
 * Each Try method returns null on no match, so the ?? chains fall through to the next, and the
 * whole parse returns null if none match. The work is synchronous and the token is unused.
 */
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

public class OrdersDeepLinkParser : SpecificPrefixDeepLinkParserBase
{
    public const string Prefix = "orders";
    public const string CreateMarketOrder = "create-market-order";

    private const string SymbolGroupName = "symbol";
    
    private const string CreateLimitOrder = "create-limit-order";
    private const string CreateStopOrder = "create-stop-order";

    /// <summary>
    /// These regexes end without $, so the optional group takes everything after the slash,
    /// including further slashes; in orders/create-limit-order/BTCUSD the symbol group is BTCUSD.
    /// </summary>
    private readonly Regex _createLimitOrderTabDeepLinkRegex =
        new Regex($"{Prefix}/{CreateLimitOrder}(\\/(?<{SymbolGroupName}>.*))?");

    private readonly Regex _createMarketOrderTabDeepLinkRegex =
        new Regex($"{Prefix}/{CreateMarketOrder}(\\/(?<{SymbolGroupName}>.*))?");

    private readonly Regex _createStopOrderTabDeepLinkRegex =
        new Regex($"{Prefix}/{CreateStopOrder}(\\/(?<{SymbolGroupName}>.*))?");

    /// <summary>
    /// Checked first in ParseInternal; it needs the path to end at orders or orders/, so create
    /// links never reach the orders tab.
    /// </summary>
    private readonly Regex _mainOrdersTabDeepLinkRegex = new Regex($"{Prefix}/?$");

    protected override Task<IBackStackConfiguration?> ParseInternal(
        string uri,
        NameValueCollection potentialQueryParameters,
        IPublicCancellationToken __)
    {
        IBackStackConfiguration? backStackConfiguration =
            TryParseMainOrdersTabDeepLink(uri)
            ?? TryParseCreateOrderDeepLink(uri);

        return Task.FromResult(backStackConfiguration);
    }

    private IBackStackConfiguration? TryParseMainOrdersTabDeepLink(string uri)
    {
        bool isMainOrdersDeepLink = _mainOrdersTabDeepLinkRegex.IsMatch(uri);
        if (!isMainOrdersDeepLink)
        {
            return null;
        }

        return ComposeMainOrdersTabLink();
    }

    private IBackStackConfiguration? TryParseCreateOrderDeepLink(string uri)
    {
        // Trace for orders/create-stop-order: the market regex fails, the stop regex matches with
        // no symbol group, and the limit regex is never tried.
        return
            TryParseCreateMarketOrderDeepLink(uri)
            ?? TryParseCreateStopOrderDeepLink(uri)
            ?? TryParseCreateLimitOrderDeepLink(uri);
    }

    private IBackStackConfiguration? TryParseCreateMarketOrderDeepLink(string uri)
    {
        return TryParseCreateOrderDeepLink(uri, _createMarketOrderTabDeepLinkRegex,
            CreateOrderTabKind.MarketOrder);
    }

    private IBackStackConfiguration? TryParseCreateStopOrderDeepLink(string uri)
    {
        return TryParseCreateOrderDeepLink(uri, _createStopOrderTabDeepLinkRegex, CreateOrderTabKind.StopOrder);
    }

    private IBackStackConfiguration? TryParseCreateLimitOrderDeepLink(string uri)
    {
        return TryParseCreateOrderDeepLink(uri, _createLimitOrderTabDeepLinkRegex,
            CreateOrderTabKind.LimitOrder);
    }

    private IBackStackConfiguration? TryParseCreateOrderDeepLink(string uri, Regex regex,
        CreateOrderTabKind tabKind)
    {
        Match match = regex.Match(uri);
        if (!match.Success)
        {
            return null;
        }

        // An unmatched optional group yields an empty Value rather than null, so a link without a
        // symbol passes an empty string here.
        string symbolName = match.Groups[SymbolGroupName].Value;
        return ComposeCreateOrderLink(tabKind, symbolName);
    }

    private static IBackStackConfiguration ComposeMainOrdersTabLink() =>
        BackStackConfigurationFactory.TradeApp.Create(
            new TradeAppViewModelParameters { DesiredTabKind = TradeTabs.Orders });

    private static IBackStackConfiguration ComposeCreateOrderLink(CreateOrderTabKind tabKind, string? symbolName)
    {
        CreateOrderViewModelParameters parameters = new();

        // Only a symbol with characters overrides the parameters' default SymbolName, so an empty
        // capture leaves it untouched.
        if (symbolName.HasChars())
        {
            parameters.SymbolName = symbolName;
        }

        parameters.DesiredTabKind = tabKind;

        return BackStackConfigurationFactory.TradeApp.Create<CreateOrderViewModel>(parameters);
    }
}
