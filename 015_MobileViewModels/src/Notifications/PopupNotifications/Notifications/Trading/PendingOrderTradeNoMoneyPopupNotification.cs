/*
 * Supplies the Error-state popup for a pending order rejected for lack of funds. The caption is a
 * fixed localized string, and the description carries only the order ID.
 */
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Trading.Orders;
using Mobile.LocalizedStrings;
using Core.Container;

namespace Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading;

[Export(InstanceKind.Transient, typeof(IPendingOrderTradeNoMoneyPopupNotification))]
public class PendingOrderTradeNoMoneyPopupNotification : SingleStatePopupNotificationBase, IPendingOrderTradeNoMoneyPopupNotification
{
    #region Fields

    private readonly IOrder _order;

    #endregion

    #region Constructors

    public PendingOrderTradeNoMoneyPopupNotification(IOrder order, IPopupNotificationService popupNotificationService)
        : base(popupNotificationService, PopupNotificationState.Error)
    {
        _order = order;
    }

    #endregion

    #region Properties

    public override string Caption => MobileStrings.OrderRejected;

    /// <summary>
    /// The order's Id is the only value this text depends on, and it is formatted again on each
    /// get.
    /// </summary>
    public override string Description => string.Format(MobileStrings.YourOrderWithID_0_WasRejectedNotEnoughFunds, 
                                                         _order.Id);

    #endregion
}
