/*
 * Picks and performs a trade card's action from two checks: whether the card's trader account is
 * the logged-in one, and whether the position with the stored id is still in the repository.
 * Visibility, caption and the command's can-execute all derive from these checks, and the tap
 * checks them again before acting. The tap either pushes the modify screen for the open position
 * or starts a login with the card's account, and it tracks an analytics event in both cases.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Domain.Trading.Positions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.Analytic.Events;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Items.Trade;

/// <summary>
/// Action of a trade card about a position. On the logged-in account it opens the modify screen of
/// the position while the position is still open; on another account it logs into that account.
/// Both states are read on every access, so they follow the account that is logged in now.
/// </summary>
public sealed class PositionActionViewModel : IPositionActionViewModel
{
    private readonly IAnalyticService _analyticService;
    private readonly IBlotterItem _blotterItem;
    /// <summary>
    /// Looked up in the position repository each time; a position missing from it counts as closed.
    /// </summary>
    private readonly long _positionId;
    /// <summary>
    /// Null when the card has no account. Then IsCurrentAccount and IsVisible are both false, so
    /// the action is hidden.
    /// </summary>
    private readonly ICIdTraderAccount? _traderAccount;
    private readonly IConnectionManager _connectionManager;
    private readonly INavigationService _navigationService;
    private readonly IPositionRepository _positionRepository;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public PositionActionViewModel(IBlotterItem blotterItem,
                                   long positionId,
                                   ICIdTraderAccount? traderAccount,
                                   INavigationService navigationService,
                                   INavigationCommandFactory navigationCommandFactory,
                                   IPositionRepository positionRepository,
                                   ITradingAccountInfoRepository tradingAccountInfoRepository,
                                   IConnectionManager connectionManager,
                                   IAnalyticService analyticService)
    {
        _blotterItem = blotterItem;
        _positionId = positionId;
        _traderAccount = traderAccount;
        _navigationService = navigationService;
        _positionRepository = positionRepository;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _connectionManager = connectionManager;
        _analyticService = analyticService;
        Command = navigationCommandFactory.Create(OnAction, () => IsVisible);
    }

    /// <summary>
    /// Compares logins: the card's TraderLogin must equal the login of the current trading account
    /// info. Missing account info means the card's account is not the current one.
    /// </summary>
    private bool IsCurrentAccount => _traderAccount != null && _tradingAccountInfoRepository.TradingAccountInfo?.Login == _traderAccount.TraderLogin;

    private IPosition? OpenPosition => _positionRepository.GetPositionById(_positionId);

    /// <summary>
    /// Examples: the current account with its position gone gives false, another account gives
    /// true, and no account gives false.
    /// </summary>
    public bool IsVisible => IsCurrentAccount ? OpenPosition != null : _traderAccount != null;

    /// <summary>
    /// With no account the text is SwitchToThisAccount, but IsVisible is then false, so the caption
    /// is not used.
    /// </summary>
    public string Text => IsCurrentAccount ? MobileStrings.ModifyPosition : MobileStrings.SwitchToThisAccount;

    public INavigationCommand Command { get; }

    private void OnAction()
    {
        if (IsCurrentAccount)
        {
            // Checked again at tap time because the position may have closed since the can-execute
            // was last evaluated.
            if (OpenPosition is not { } position)
                return;

            _analyticService.Track(new ModifyPositionTapAnalyticEvent(_blotterItem.DynamicAndNotUniqueId, _blotterItem.AnalyticItemType));
            // Opens the modify screen for that position on its protect tab.
            _navigationService.Push(typeof(ModifyPositionTabbedViewModel),
                                    new ModifyPositionTabbedViewModelParameters
                                    {
                                        PositionId = position.Id,
                                        SymbolName = position.SymbolName,
                                        DesiredTabKind = ModifyPositionTabs.Protect
                                    });
        }
        else if (_traderAccount is { } account)
        {
            // The account switch is tracked only when the login succeeds; nothing is done here if
            // it fails.
            _connectionManager.LoginToServerWithExistingAccount(account)
                              .OnSuccess(_ => _analyticService.Track(new MobileAccountSwitchedAnalyticEvent(account.TraderId,
                                                                                                            account.Environment,
                                                                                                            _blotterItem.DynamicAndNotUniqueId,
                                                                                                            _blotterItem.AnalyticItemType)));
        }
    }

    /// <summary>
    /// Only the command is owned; the injected repositories and services are not disposed.
    /// </summary>
    public void Dispose() => Command.Dispose();
}
