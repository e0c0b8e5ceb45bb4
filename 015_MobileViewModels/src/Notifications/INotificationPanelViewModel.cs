/*
 * Panel view model that holds notification view models in a UIThreadCollection and exposes
 * visibility and an overall PopupNotificationState. It announces property changes and is
 * disposable.
 */
using System;
using System.ComponentModel;
using Mobile.Domain.PopupNotifications;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Notifications
{
    public interface INotificationPanelViewModel : INotifyPropertyChanged, IDisposable
    {
        UIThreadCollection<INotificationViewModel> Notifications { get; }
        Boolean IsVisible { get; }

        PopupNotificationState State { get; }
    }
}
