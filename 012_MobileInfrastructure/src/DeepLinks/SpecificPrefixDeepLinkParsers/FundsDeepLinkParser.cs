/*
 * Maps funds deep links to the funds management screen, opening the deposit tab for the fundonline
 * path and the withdrawal tab for the withdrawal path. Both routes go through the same back stack
 * service with the caller's cancellation token. Query parameters are ignored, and any other funds
 * path returns null.
 */
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Apps.FundsManagementApp;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

public class FundsDeepLinkParser(IFundsManagementBackStackService fundsManagementBackStackService) : SpecificPrefixDeepLinkParserBase
{
    public const string Prefix = "funds";
    
    private const string FundOnline = "fundonline";
    private const string Withdrawal = "withdrawal";
    
    private readonly IFundsManagementBackStackService _fundsManagementBackStackService = fundsManagementBackStackService;
    
    /// <summary>
    /// Neither regex is anchored at the start, so any text may come before the prefix. The path
    /// must end right after the segment or one trailing slash, so funds/withdrawal/extra does not
    /// match.
    /// </summary>
    private readonly Regex _fundOnlineLinkRegex = new Regex($"{Prefix}/{FundOnline}/?$"); // funds/fundonline or funds/fundonline/
    private readonly Regex _withdrawalLinkRegex = new Regex($"{Prefix}/{Withdrawal}/?$"); // funds/withdrawal or funds/withdrawal/

    protected override async Task<IBackStackConfiguration?> ParseInternal(
        string uri,
        NameValueCollection _,
        IPublicCancellationToken publicCancellationToken)
    {
        if (_fundOnlineLinkRegex.IsMatch(uri))
        {
            return await _fundsManagementBackStackService.GetAvailableBackStack(
                new FundsManagementViewModelParameters { DesiredTabKind = FundsManagementTabKind.Deposit },
                publicCancellationToken);
        }

        if (_withdrawalLinkRegex.IsMatch(uri))
        {
            return await _fundsManagementBackStackService.GetAvailableBackStack(
                new FundsManagementViewModelParameters { DesiredTabKind = FundsManagementTabKind.Withdrawal },
                publicCancellationToken);
        }

        return null;
    }
}
