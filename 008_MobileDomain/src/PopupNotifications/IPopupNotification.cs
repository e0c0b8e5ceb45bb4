/*
 * Popup caption, description, state, priority and optional dismiss interval, with Show, a
 * lowest-priority Show and an OnShown call.
 */
using System;

namespace Mobile.Domain.PopupNotifications
{
    public interface IPopupNotification
    {
        string Description { get; }

        string Caption { get; }

        PopupNotificationState State { get; }

        bool LowestPriority { get; }

        TimeSpan? DismissInterval { get; }

        void OnShown();

        void Show();

        void ShowWithLowestPriority();
    }
}
