/*
 * Blotter card for a closed position. The constructor reads the event info once and formats the
 * quantity, direction, account, title, main message and net profit texts. It also picks the
 * action: when the event's trader login equals the login of the current trading account, the
 * action opens the deal details; otherwise it switches to the event's account. The stop loss and
 * LanmeTor texts come from a singular async operation that the constructor starts last. Dispose
 * releases that operation together with the action command.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Async;
using Mobile.Domain.Blotter;
using Mobile.Domain.Blotter.Events.Trade;
using Mobile.Domain.Connection;
using Mobile.Domain.Deals;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.Blotter.Analytic.Events;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Navigation;
using ICIdTraderAccount = Mobile.Domain.CId.Account.ICIdTraderAccount;

namespace Mobile.ViewModels.Apps.Blotter.Items.Trade;

/// <summary>
/// Blotter card for a closed position. Every text is fixed in the constructor. Only LanmeTor and
/// StopLoss change later, once the background formatting fills them in.
/// </summary>
public class PositionClosedItemViewModel : BlotterItemViewModelBase, IPositionClosedItemViewModel
{
    private readonly IBlotterSymbolValueFormatterService _blotterSymbolValueFormatterService;
    private readonly IConnectionManager _connectionManager;
    private readonly IPositionClosedEventInfo _eventInfo;
    private readonly INavigationService _navigationService;
    /// <summary>
    /// Runs FormatStopLossAndLanmeTor and is disposed in Dispose together with the action command.
    /// </summary>
    private readonly ISingularAsyncOperation _singularAsyncOperation;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    private string _stopLoss;
    private string _lanmeTor;

    public PositionClosedItemViewModel(IPositionClosedBlotterItem blotterItem,
                                       IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory,
                                       IMoneyFormatter moneyFormatter,
                                       IBlotterSizeFormatter blotterSizeFormatter,
                                       INavigationService navigationService,
                                       INavigationCommandFactory navigationCommandFactory,
                                       ITradingAccountInfoRepository tradingAccountInfoRepository,
                                       IConnectionManager connectionManager,
                                       IAnalyticService analyticService,
                                       IBlotterSymbolValueFormatterService blotterSymbolValueFormatterService,
                                       ITradeSideLocalizationService tradeSideLocalizationService,
                                       ISingularAsyncOperationFactory singularAsyncOperationFactory) : base(
        blotterItem,
        blotterTimeValueSourceFactory,
        analyticService)
    {
        _navigationService = navigationService;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _connectionManager = connectionManager;
        _blotterSymbolValueFormatterService = blotterSymbolValueFormatterService;
        _eventInfo = blotterItem.EventInfo;

        // Computed before GetMainMessageText runs, because every message variant reads
        // QuantityValueText.
        var quantityValueText = blotterSizeFormatter.FormatAsQuantityString(_eventInfo.Size);

        SymbolName = _eventInfo.SymbolName;
        DirectionText = tradeSideLocalizationService.ToLocalizedString(_eventInfo.TradeSide);
        PositionId = _eventInfo.PositionId;
        QuantityValueText = quantityValueText;
        // The operation is only created here. It is started as the last constructor step, after
        // every field that FormatStopLossAndLanmeTor and the bindings rely on has been set.
        _singularAsyncOperation = singularAsyncOperationFactory.Create(nameof(PositionClosedItemViewModel), FormatStopLossAndLanmeTor);

        var traderAccount = _eventInfo.TraderAccount;

        EnvironmentType = traderAccount.GetEnvironmentTypeOrDefault();
        AccountText = traderAccount.GetAccountText();
        TradeSide = _eventInfo.TradeSide;
        // SymbolName has to be assigned before this line, since the title embeds it.
        Title = string.Format(LocalizedStrings.MobileStrings._0_PositionClosed, SymbolName);
        // Reads TradeSide, QuantityValueText and SymbolName, so all three must already be set. If
        // it ran earlier, the message would be built from default values.
        MainMessageText = GetMainMessageText();
        // CanOpenDeal is read once here for the caption and read again on each tap in OnAction. If
        // the logged-in account changes while the card exists, the caption and the action taken
        // can differ.
        ActionText = CanOpenDeal ? LocalizedStrings.MobileStrings.OpenDeal : LocalizedStrings.MobileStrings.SwitchToThisAccount;
        ActionCommand = navigationCommandFactory.Create(OnAction);

        NetProfit = _eventInfo.NetProfit;
        // The null-conditional reads pass a null currency and null digits to the formatter when
        // the event has no trader account.
        NetProfitWithDepositCurrency = moneyFormatter.FormatWithOptionalPrecisionAndPrefixAsSign(_eventInfo.NetProfit,
                                                                                                 _eventInfo.TraderAccount?.DepositCurrency,
                                                                                                 _eventInfo.TraderAccount?.DepositCurrencyDigits);

        // Not awaited. LanmeTor and StopLoss stay null until the operation finishes, then raise
        // change notifications through SetProperty.
        _singularAsyncOperation.Start();
    }

    /// <summary>
    /// Re-evaluated on every read. With no trader account the right side is null, so the check is
    /// false unless the current Login is also null.
    /// </summary>
    private bool CanOpenDeal => _tradingAccountInfoRepository.TradingAccountInfo.Login == _eventInfo.TraderAccount?.TraderLogin;

    /// <summary>
    /// Kept private; it is used only to fill the message templates.
    /// </summary>
    private TradeSide TradeSide { get; }

    public string Title { get;  }

    public string MainMessageText { get; }

    /// <summary>
    /// The raw profit is kept next to its formatted text, so bindings can use the number directly,
    /// for example to pick a colour by sign.
    /// </summary>
    public decimal NetProfit { get; }
    public string NetProfitWithDepositCurrency { get; }

    public string ActionText { get; }

    public INavigationCommand ActionCommand { get; }

    public EnvironmentType EnvironmentType { get; }

    public string DirectionText { get; }

    public string AccountText { get; }

    public string SymbolName { get; }

    public string QuantityValueText { get; }

    public string? LanmeTor
    {
        get => _lanmeTor;
        private set => SetProperty(ref _lanmeTor, value);
    }

    public string? StopLoss
    {
        get => _stopLoss;
        private set => SetProperty(ref _stopLoss, value);
    }

    public long PositionId { get; }

    /// <summary>
    /// The two values are formatted one after the other under the operation's token, so StopLoss
    /// stays unset until LanmeTor has been formatted.
    /// </summary>
    private async Task FormatStopLossAndLanmeTor(IPublicCancellationToken cancellationToken)
    {
        // SymbolName is assigned in the constructor before the operation starts, so it is already
        // set when this runs.
        LanmeTor = await _blotterSymbolValueFormatterService.Format(SymbolName, _eventInfo.LanmeTor, cancellationToken).HandleCancellation();
        StopLoss = await _blotterSymbolValueFormatterService.Format(SymbolName, _eventInfo.StopLoss, cancellationToken).HandleCancellation();
    }

    private void OnAction()
    {
        // The choice is made again at tap time instead of reusing the one made for ActionText.
        if (CanOpenDeal)
        {
            // The tap is tracked before navigation, with this card's item id and analytic type.
            AnalyticService.Track(new OpenDealTapAnalyticEvent(ItemId, AnalyticItemType));

            // Only the deal id is handed to the deal details screen.
            var parameters = new DealDetailsViewModelParameters { DealId = _eventInfo.DealId };

            _navigationService.Push(typeof(DealDetailsViewModel), parameters);
        }
        else if (_eventInfo.TraderAccount is { } account)
        {
            // The account-switched event is tracked only in the success callback; only the success
            // path is handled here.
            _connectionManager.LoginToServerWithExistingAccount(account)
                              .OnSuccess(_ => AnalyticService.Track(new MobileAccountSwitchedAnalyticEvent(account.TraderId,
                                                                                                           account.Environment,
                                                                                                           ItemId,
                                                                                                           AnalyticItemType)));
        }
    }

    /// <summary>
    /// Chooses the message by close type, and the triggered case is split further by deal type.
    /// Each template gets side, quantity, symbol and execution price as {0} to {3}. Any value
    /// outside these cases throws ArgumentOutOfRangeException while the constructor is running, so
    /// the card is never built.
    /// </summary>
    private string GetMainMessageText() =>
        _eventInfo.PositionClosedType switch
        {
            PositionClosedType.ClosedByUser => string.Format(LocalizedStrings.MobileStrings.YouHaveSuccessfullyClosedYour_0_PositionFor_1_Of_2_AtVwap_3,
                                                             TradeSide,
                                                             QuantityValueText,
                                                             SymbolName,
                                                             _eventInfo.ExecutionPrice),

            PositionClosedType.ClosedBySmartStopOut => string.Format(LocalizedStrings.MobileStrings.Your_0_PositionFor_1_Of_2_HasBeenClosedBySmartStopOutAtVwap_3,
                                                                     TradeSide,
                                                                     QuantityValueText,
                                                                     SymbolName,
                                                                     _eventInfo.ExecutionPrice),

            PositionClosedType.TriggeredStopLossOrLanmeTor => _eventInfo.DealType switch
                                                                {
                                                                    DealType.StopLoss => string.Format(LocalizedStrings.MobileStrings.TheStopLossOfYour_0_PositionFor_1_Of_2_WasTriggeredOrderFilledAtVwap_3,
                                                                                                       TradeSide,
                                                                                                       QuantityValueText,
                                                                                                       SymbolName,
                                                                                                       _eventInfo.ExecutionPrice),

                                                                    DealType.LanmeTor => string.Format(LocalizedStrings.MobileStrings.TheLanmeTorOfYour_0_PositionFor_1_Of_2_WasTriggeredOrderFilledAtVwap_3,
                                                                                                         TradeSide,
                                                                                                         QuantityValueText,
                                                                                                         SymbolName,
                                                                                                         _eventInfo.ExecutionPrice),
                                                                    _ => throw new ArgumentOutOfRangeException(nameof(_eventInfo.PositionClosedType), _eventInfo.PositionClosedType, null)
                                                                },


            _ => throw new ArgumentOutOfRangeException(nameof(_eventInfo.PositionClosedType), _eventInfo.PositionClosedType, null)
        };

    public override void Dispose()
    {
        // The command is disposed first, then the async operation, and the base class last.
        ActionCommand.Dispose();
        _singularAsyncOperation.Dispose();

        base.Dispose();
    }
}
