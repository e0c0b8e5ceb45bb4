/*
 * Raises events when popup notifications are added, brought into view or removed, and each event
 * passes the affected notification.
 */
using System;
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications
{
    public interface IMobileNotificationAggregator
    {
        event Action<IPopupNotification> Added;
        event Action<IPopupNotification> BroughtIntoView;
        event Action<IPopupNotification> Removed;
    }
}
