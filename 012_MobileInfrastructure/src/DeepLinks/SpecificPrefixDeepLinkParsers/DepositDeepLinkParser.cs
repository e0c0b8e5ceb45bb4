/*
 * Turns a deposit deep link into a navigation back stack, choosing between two destinations by a
 * broker flag fixed at construction. The uri and query parameters are never inspected, so every
 * link routed to this parser yields a result. When the flag is off, the back stack is whatever the
 * funds management service builds for the deposit tab.
 */
using System.Collections.Specialized;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Apps.FundsManagementApp;
using Mobile.ViewModels.Apps.FundsManagementApp.Elronex;
using Mobile.ViewModels.Services.Navigation;
using Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

public class DepositDeepLinkParser(IFundsManagementBackStackService fundsManagementBackStackService, bool isElronexBroker)
    : SpecificPrefixDeepLinkParserBase
{
    public const string Prefix = "deposit";
    
    private readonly IFundsManagementBackStackService _fundsManagementBackStackService = fundsManagementBackStackService;

    private readonly bool _isElronexBroker = isElronexBroker;

    protected override async Task<IBackStackConfiguration?> ParseInternal(
        string uri,
        NameValueCollection queryParameters,
        IPublicCancellationToken publicCancellationToken)
    {
        // Clients of the Elronex broker skip the funds management flow and always get the
        // quick-deposit screen inside the trade app.
        if (_isElronexBroker)
        {
            return BackStackConfigurationFactory.TradeApp.Create<ElronexQuickDepositViewModel>();
        }

        FundsManagementViewModelParameters parameters = new()
        {
            DesiredTabKind = FundsManagementTabKind.Deposit
        };

        // The service's result is returned as is with the caller's cancellation token; this parser
        // adds nothing after it.
        return await _fundsManagementBackStackService.GetAvailableBackStack(
            parameters,
            publicCancellationToken);
    }
}
