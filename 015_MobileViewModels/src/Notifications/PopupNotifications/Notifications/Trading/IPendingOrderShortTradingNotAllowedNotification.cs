/*
 * A single-state popup notification carrying only its caption and description, both read-only
 * strings.
 */
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading;

public interface IPendingOrderShortTradingNotAllowedNotification : ISingleStatePopupNotification
{
    string Caption { get; }
    string Description { get; }
}
