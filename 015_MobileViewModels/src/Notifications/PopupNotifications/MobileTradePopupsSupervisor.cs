/*
 * Exports the trade-popup supervisor to the container as a singleton behind
 * ITradePopupsSupervisor. It forwards every dependency to TradePopupsSupervisorBase unchanged and
 * adds no behavior of its own.
 */
using Core.Container;
using Mobile.Domain.Application.Events.Simple;
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading;
using Mobile.ViewModels.Services.Navigation;
using Access = Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.Notifications.PopupNotifications;

/// <summary>
/// Because the export is a singleton, the event subscriptions made in the base constructors exist
/// once per container.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ITradePopupsSupervisor))]
public class MobileTradePopupsSupervisor : TradePopupsSupervisorBase
{
    /// <summary>
    /// The arguments are passed in the base constructor's parameter order. The Func factories are
    /// invoked once per event, so each popup is a new instance.
    /// </summary>
    public MobileTradePopupsSupervisor(
        ITradingCommandService tradingCommandService,
        IPendingOrderRepository pendingOrderRepository,
        IPositionRepository positionRepository,
        Func<ITradeCommand, ITradeCommandNotification> tradeCommandNotificationFactory,
        Func<IOrder, IPendingOrderPartiallyFilledNotification> pendingOrderPartiallyFilledNotification,
        Func<IOrder, IPendingOrderFilledNotification> pendingOrderFilledNotificationFactory,
        Func<IOrder, IPendingOrderShortTradingNotAllowedNotification> pendingOrderShortTradingNotAllowedNotificationFactory,
        ISingleStatePopupNotificationFactory singleStatePopupNotificationFactory,
        Func<IOrder, IPendingOrderTradeNoMoneyPopupNotification> pendingOrderTradeNoMoneyPopupNotificationFactory)
        : base(tradingCommandService, pendingOrderRepository, positionRepository, tradeCommandNotificationFactory,
            pendingOrderPartiallyFilledNotification, pendingOrderFilledNotificationFactory,
            pendingOrderShortTradingNotAllowedNotificationFactory, singleStatePopupNotificationFactory,
            pendingOrderTradeNoMoneyPopupNotificationFactory)
    {
    }
}
