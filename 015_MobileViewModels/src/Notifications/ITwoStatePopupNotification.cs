/*
 * Popup notification that raises StateChanged and passes itself, so one handler can serve many
 * notifications.
 */
using System;
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications
{
    public interface ITwoStatePopupNotification : IPopupNotification
    {
        event Action<ITwoStatePopupNotification> StateChanged;
    }
}
