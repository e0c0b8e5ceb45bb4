/*
 * Same shape as the filled-order notification: a single-state popup with caption and description.
 */
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading;

public interface IPendingOrderPartiallyFilledNotification : ISingleStatePopupNotification
{
    string Description { get; }
    string Caption { get; }
}
