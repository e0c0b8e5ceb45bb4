/*
 * Wraps one popup notification for display, with its caption, description, state and a
 * StateChanged event. IsMyNotification matches a given notification to this wrapper. Further calls
 * mark the notification as shown or close it immediately.
 */
using System;
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications
{
    public interface INotificationThreadSafeWrapperViewModel : IDisposable
    {
        String Caption { get; }
        String Description { get; }
        PopupNotificationState State { get; }

        Boolean IsMyNotification(IPopupNotification notification);
        void CloseNotificationImmediately();
        void OnShown();
        event Action StateChanged;
    }
}
