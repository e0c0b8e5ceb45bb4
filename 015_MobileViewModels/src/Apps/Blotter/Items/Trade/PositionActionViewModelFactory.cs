/*
 * Factory for PositionActionViewModel. It receives the navigation service, navigation command
 * factory, position and trading-account repositories, connection manager and analytics service
 * once. It then passes them, together with the per-call blotter item, position id and trader
 * account, into each new view model. Every Create call builds a fresh instance, and all instances
 * share the same injected services.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Items.Trade;

[Export(InstanceKind.Auto, typeof(IPositionActionViewModelFactory))]
public class PositionActionViewModelFactory : IPositionActionViewModelFactory
{
    private readonly IAnalyticService _analyticService;
    private readonly IConnectionManager _connectionManager;
    private readonly INavigationCommandFactory _navigationCommandFactory;
    private readonly INavigationService _navigationService;
    private readonly IPositionRepository _positionRepository;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public PositionActionViewModelFactory(INavigationService navigationService,
                                          INavigationCommandFactory navigationCommandFactory,
                                          IPositionRepository positionRepository,
                                          ITradingAccountInfoRepository tradingAccountInfoRepository,
                                          IConnectionManager connectionManager,
                                          IAnalyticService analyticService)
    {
        _navigationService = navigationService;
        _navigationCommandFactory = navigationCommandFactory;
        _positionRepository = positionRepository;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _connectionManager = connectionManager;
        _analyticService = analyticService;
    }

    /// <summary>
    /// No checks happen here: blotterTraderAccount may be null and is forwarded as it is, like the
    /// item and position id.
    /// </summary>
    public IPositionActionViewModel Create(IBlotterItem blotterItem, long blotterPositionId, ICIdTraderAccount? blotterTraderAccount) =>
        new PositionActionViewModel(blotterItem,
                                    blotterPositionId,
                                    blotterTraderAccount,
                                    _navigationService,
                                    _navigationCommandFactory,
                                    _positionRepository,
                                    _tradingAccountInfoRepository,
                                    _connectionManager,
                                    _analyticService);
}
