/*
 * Adds only read-only caption and description strings to the single-state popup notification
 * contract.
 */
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading;

public interface IPendingOrderTradeNoMoneyPopupNotification : ISingleStatePopupNotification
{
    string Caption { get; }
    string Description { get; }
}
