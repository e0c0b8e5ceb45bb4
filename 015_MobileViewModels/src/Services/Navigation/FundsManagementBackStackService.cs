/*
 * Turns the calculator's funds-management action into the back stack to open.
 * GetAvailableBackStack awaits the lazily resolved calculator and then maps the action. The
 * embedded action builds a stack ending in the funds-management app with the caller's parameters.
 * Each browser or OAuth action opens the trade app carrying that action in
 * TradeAppViewModelParameters. Fallback, or any value not listed, opens the trade app with no
 * parameters.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Parameters;
using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Apps;
using Mobile.ViewModels.Apps;
using Mobile.ViewModels.Apps.FundsManagementApp;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;

namespace Mobile.ViewModels.Services.Navigation;

[Export(typeof(IFundsManagementBackStackService))]
public class FundsManagementBackStackService : IFundsManagementBackStackService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(FundsManagementBackStackService));

    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly ICurrentAppService _currentAppService;
    /// <summary>
    /// Lazy so the calculator and its dependencies are created only when a back stack is first
    /// requested.
    /// </summary>
    private readonly Lazy<IFundsManagementActionCalculator> _fundsManagementActionCalculatorLazy;

    public FundsManagementBackStackService(Lazy<IFundsManagementActionCalculator> fundsManagementActionCalculatorLazy,
                                           ICurrentAppService currentAppService, IBrokerConfigurationRepository brokerConfigurationRepository)
    {
        _fundsManagementActionCalculatorLazy = fundsManagementActionCalculatorLazy;
        _currentAppService = currentAppService;
        _brokerConfigurationRepository = brokerConfigurationRepository;
    }

    public async Task<IBackStackConfiguration> GetAvailableBackStack(object? parameters, IPublicCancellationToken publicCancellationToken)
    {
        FundsManagementAction action = await _fundsManagementActionCalculatorLazy.Value.GetAvailableFundsManagementAction(parameters, publicCancellationToken);
        _logger.Info($"FundsManagementAction: {action}");
        // The discard arm sends any value not listed above to the plain trade stack, the same as
        // Fallback.
        return action switch
        {
            FundsManagementAction.OpenEmbeddedFundsManagement => CreateFundsManagementBackStack(parameters),

            FundsManagementAction.OpenLiveDepositInExternalBrowser => CreateWatchlistBackStackWithNavigationToFundsManagementParameter(action),

            FundsManagementAction.OpenLiveWithdrawalInExternalBrowser => CreateWatchlistBackStackWithNavigationToFundsManagementParameter(action),

            FundsManagementAction.OpenDemoDepositInExternalBrowser => CreateWatchlistBackStackWithNavigationToFundsManagementParameter(action),

            FundsManagementAction.OpenDemoWithdrawalInExternalBrowser => CreateWatchlistBackStackWithNavigationToFundsManagementParameter(action),

            FundsManagementAction.OpenDemoWithdrawalBrokerOAuth => CreateWatchlistBackStackWithNavigationToFundsManagementParameter(action),
            FundsManagementAction.OpenDemoDepositBrokerOAuth => CreateWatchlistBackStackWithNavigationToFundsManagementParameter(action),

            FundsManagementAction.OpenLiveWithdrawalBrokerOAuth => CreateWatchlistBackStackWithNavigationToFundsManagementParameter(action),
            FundsManagementAction.OpenLiveDepositBrokerOAuth => CreateWatchlistBackStackWithNavigationToFundsManagementParameter(action),

            FundsManagementAction.Fallback => CreateFallBackToWatchlist(),

            _ => CreateFallBackToWatchlist()
        };
    }

    /// <summary>
    /// The action travels inside TradeAppViewModelParameters; no funds-management item is put on
    /// the stack for these actions.
    /// </summary>
    private IBackStackConfiguration CreateWatchlistBackStackWithNavigationToFundsManagementParameter(FundsManagementAction fundsManagementAction) =>
        BackStackConfigurationFactory.TradeApp.Create(new TradeAppViewModelParameters
        {
            FundsManagementAction = fundsManagementAction
        });

    /// <summary>
    /// Null parameters: the trade app is opened with no action attached.
    /// </summary>
    private static IBackStackConfiguration CreateFallBackToWatchlist() => BackStackConfigurationFactory.TradeApp.Create(null);

    /// <summary>
    /// Without a bottom menu the stack has two items, trade first and then funds management; with
    /// the bottom menu it holds only funds management. The caller's parameters, e.g. a requested
    /// tab kind, go only to the funds-management item.
    /// </summary>
    private IBackStackConfiguration CreateFundsManagementBackStack(object? parameters)
    {
        if (!_brokerConfigurationRepository.CurrentBrokerConfiguration.IsBottomMenuEnabled)
        {
            return new BackStackConfiguration(
                new BackStackConfigurationItem(AppKind.Trade.ToViewModelType(), null),
                new BackStackConfigurationItem(AppKind.FundsManagement.ToViewModelType(), parameters));
        }

        return new BackStackConfiguration(
            new BackStackConfigurationItem(AppKind.FundsManagement.ToViewModelType(), parameters)
                .AsArray());
    }
}
