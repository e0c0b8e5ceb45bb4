/*
 * Bindable notification view model with a state, a StateChanged event and a close command. Remove
 * drops a given popup notification from it, and IsEmpty reports whether it is empty.
 */
using System;
using System.ComponentModel;
using Core.Binding.Core;
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications
{
    public interface INotificationViewModel : INotifyPropertyChanged
    {
        Boolean IsEmpty { get; }
        PopupNotificationState State { get; }
        IMobileCommand CloseCommand { get; }
        event Action StateChanged;
        void Remove(IPopupNotification notification);
    }
}
