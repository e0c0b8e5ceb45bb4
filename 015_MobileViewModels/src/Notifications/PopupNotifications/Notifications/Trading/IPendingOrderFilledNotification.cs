/*
 * A single-state popup notification that exposes just two read-only texts: caption and
 * description.
 */
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading;

public interface IPendingOrderFilledNotification : ISingleStatePopupNotification
{
    string Description { get; }
    string Caption { get; }
}
