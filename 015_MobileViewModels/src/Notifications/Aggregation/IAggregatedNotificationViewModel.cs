/*
 * Groups popup notifications. The result of TryAdd tells the caller whether this group accepted
 * the notification.
 */
using System;
using System.ComponentModel;
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications.Aggregation
{
    public interface IAggregatedNotificationViewModel : INotificationViewModel, INotifyPropertyChanged, IDisposable
    {
        bool TryAdd(IPopupNotification notification);
    }
}
