using System.Collections.Specialized;
using System.Text.RegularExpressions;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

/// <summary>
/// Opens one tab of the trade app for a link naming only that tab, e.g. "watchlists" or "transactions/".
/// </summary>
public sealed class TradeTabDeepLinkParser : SpecificPrefixDeepLinkParserBase
{
    private readonly Regex _mainTabDeepLinkRegex;
    private readonly TradeTabs _tab;

    public TradeTabDeepLinkParser(string prefix, TradeTabs tab)
    {
        _mainTabDeepLinkRegex = new Regex($"{prefix}/?$");
        _tab = tab;
    }

    protected override Task<IBackStackConfiguration?> ParseInternal(
        string uri,
        NameValueCollection queryParameters,
        IPublicCancellationToken __) =>
        Task.FromResult(_mainTabDeepLinkRegex.IsMatch(uri)
            ? BackStackConfigurationFactory.TradeApp.Create(new TradeAppViewModelParameters { DesiredTabKind = _tab })
            : null);
}
