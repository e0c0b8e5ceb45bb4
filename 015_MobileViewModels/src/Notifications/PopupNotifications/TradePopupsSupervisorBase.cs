/*
 * Extends the trade-popup supervisor with popups for pending-order and position events. The
 * constructor subscribes to removed pending orders, order updates, order errors and two kinds of
 * position closes; each handler picks a notification from the event data and shows it at once.
 * OnDispose removes every one of these subscriptions before handing off to the base, which removes
 * the command subscription.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Events.Simple;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading;
using Mobile.ViewModels.Services.Navigation;
using Access = Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.Notifications.PopupNotifications;

public abstract class TradePopupsSupervisorBase : TradePopupsSupervisor
{
    /// <summary>
    /// The listener is kept in a field so the same instance can be removed in OnDispose.
    /// </summary>
    private readonly SimpleEventListener<OrderUpdatedEventArgs> _orderUpdatedEventListener;

    private readonly Func<IOrder, IPendingOrderFilledNotification> _pendingOrderFilledNotificationFactory;

    private readonly Func<IOrder, IPendingOrderPartiallyFilledNotification> _pendingOrderPartiallyFilledNotification;

    private readonly IPendingOrderRepository _pendingOrderRepository;

    private readonly Func<IOrder, IPendingOrderShortTradingNotAllowedNotification>
        _pendingOrderShortTradingNotAllowedNotificationFactory;

    private readonly Func<IOrder, IPendingOrderTradeNoMoneyPopupNotification>
        _pendingOrderTradeNoMoneyPopupNotificationFactory;

    private readonly IPositionRepository _positionRepository;

    private readonly ISingleStatePopupNotificationFactory _singleStatePopupNotificationFactory;

    protected TradePopupsSupervisorBase(ITradingCommandService tradingCommandService,
        IPendingOrderRepository pendingOrderRepository,
        IPositionRepository positionRepository,
        Func<ITradeCommand, ITradeCommandNotification> tradeCommandNotificationFactory,
        Func<IOrder, IPendingOrderPartiallyFilledNotification> pendingOrderPartiallyFilledNotification,
        Func<IOrder, IPendingOrderFilledNotification> pendingOrderFilledNotificationFactory,
        Func<IOrder, IPendingOrderShortTradingNotAllowedNotification> pendingOrderShortTradingNotAllowedNotificationFactory,
        ISingleStatePopupNotificationFactory singleStatePopupNotificationFactory,
        Func<IOrder, IPendingOrderTradeNoMoneyPopupNotification> pendingOrderTradeNoMoneyPopupNotificationFactory) : base(
        tradingCommandService, tradeCommandNotificationFactory)
    {
        _pendingOrderRepository = pendingOrderRepository;

        _positionRepository = positionRepository;

        _pendingOrderPartiallyFilledNotification = pendingOrderPartiallyFilledNotification;

        _pendingOrderFilledNotificationFactory = pendingOrderFilledNotificationFactory;

        _pendingOrderShortTradingNotAllowedNotificationFactory = pendingOrderShortTradingNotAllowedNotificationFactory;

        _singleStatePopupNotificationFactory = singleStatePopupNotificationFactory;

        _pendingOrderTradeNoMoneyPopupNotificationFactory = pendingOrderTradeNoMoneyPopupNotificationFactory;

        // Removed pending orders are examined by status to decide whether a popup is due.
        _pendingOrderRepository.Items.ItemsRemoved += OnPendingOrderDeleted;


        _orderUpdatedEventListener = new(OnPendingOrderUpdated);
        _pendingOrderRepository.OrderUpdatedEvent.AddListener(_orderUpdatedEventListener, true);

        _pendingOrderRepository.OrderError += OnOrderError;

        _positionRepository.PositionClosedByLanmeTor += OnPositionClosedByLanmeTor;
        _positionRepository.PositionClosedByStopLoss += OnPositionClosedByStopLoss;
    }

    /// <summary>
    /// This is virtual so subclasses can change the message. Both position-close handlers end in a
    /// Success-state popup with the same caption.
    /// </summary>
    protected virtual void OnPositionClosedByStopLoss(IPosition position, Quote vwap)
    {
        // The position id fills placeholder 0 and the VWAP quote fills placeholder 1.
        var description = string.Format(
            Access.TradePopupsSupervisorBase_TheStopLossOfPositionWithID_0_WasTriggeredOrderFilledAtVWAP_1,
            position.Id, vwap);
        ShowNotificationForPositionProtectionTriggered(description);
    }

    protected virtual void OnPositionClosedByLanmeTor(IPosition position, Quote vwap)
    {
        var description = string.Format(
            Access.TradePopupsSupervisorBase_TheLanmeTorOfPositionWithID_0_WasTriggeredOrderFilledAtVWAP_1,
            position.Id, vwap);
        ShowNotificationForPositionProtectionTriggered(description);
    }

    private void ShowNotificationForPositionProtectionTriggered(string description)
    {
        _singleStatePopupNotificationFactory.CreateSuccess(Mobile.LocalizedStrings.MobileStrings.PositionProtectionWasTriggered,
                description)
            .Show();
    }

    private void OnOrderError(OrderErrorType orderErrorType, IOrder order)
    {
        // None is ignored. Any value without a case throws ArgumentOutOfRangeException out of the
        // event handler to the code that raised the event.
        switch (orderErrorType)
        {
            case OrderErrorType.NoShortTradingAllowed:
                _pendingOrderShortTradingNotAllowedNotificationFactory.Invoke(order).Show();
                break;
            case OrderErrorType.NoMargin:
                _pendingOrderTradeNoMoneyPopupNotificationFactory.Invoke(order).Show();
                break;
            case OrderErrorType.None:
                return;
            default:
                throw new ArgumentOutOfRangeException(nameof(orderErrorType), orderErrorType, null);
        }
    }

    private void OnPendingOrderUpdated(OrderUpdatedEventArgs args)
    {
        // The popup is shown only for a Filled update on an order that is still pending, meaning a
        // partial fill. Example: an order for 10 filled by 4 is still pending, so it gets this
        // popup. Orders removed with Filled status are handled in OnPendingOrderDeleted instead.
        if (!args.Order.IsPending || args.OrderUpdateType != OrderUpdateType.Filled)
        {
            return;
        }

        _pendingOrderPartiallyFilledNotification.Invoke(args.Order).Show();
    }

    private void OnPendingOrderDeleted(IEnumerable<IOrder> orders)
    {
        foreach (var order in orders)
        {
            IPopupNotification notification;
            // Expired orders get a Success-state popup with the expiry text, and Filled orders get
            // the filled popup. Any other status skips Show through continue.
            switch (order.Status)
            {
                case OrderStatus.Expired:
                    notification = _singleStatePopupNotificationFactory.CreateSuccess(
                        Access.OrderExpired,
                        GetOrderDescription(order.Id));
                    break;
                case OrderStatus.Filled:
                    notification = _pendingOrderFilledNotificationFactory.Invoke(order);
                    break;
                default:
                    continue;
            }

            notification.Show();
        }
    }

    /// <summary>
    /// Formats the expiry message with the order id.
    /// </summary>
    private static string GetOrderDescription(long orderId)
    {
        return string.Format(Access.Trading_YourOrderWithID_0_has_expired, orderId);
    }

    protected override void OnDispose()
    {
        // Each subscription made in the constructor is undone here; the listener is removed by the
        // same instance that was added.
        _pendingOrderRepository.Items.ItemsRemoved -= OnPendingOrderDeleted;
        _pendingOrderRepository.OrderUpdatedEvent.RemoveListener(_orderUpdatedEventListener);

        _pendingOrderRepository.OrderError -= OnOrderError;

        _positionRepository.PositionClosedByLanmeTor -= OnPositionClosedByLanmeTor;
        _positionRepository.PositionClosedByStopLoss -= OnPositionClosedByStopLoss;

        // The base call also removes the CommandExecuting handler.
        base.OnDispose();
    }
}
