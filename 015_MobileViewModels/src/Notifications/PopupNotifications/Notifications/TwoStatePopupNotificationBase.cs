/*
 * Base for popups whose state changes once after creation: the state starts at the given value,
 * and ChangeStateAndFadeOut switches it and notifies subscribers.
 */
using Core.Tools.Extensions;
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications.PopupNotifications.Notifications;

public abstract class TwoStatePopupNotificationBase : PopupNotificationBase, ITwoStatePopupNotification
{
    protected TwoStatePopupNotificationBase(IPopupNotificationService popupNotificationService,
        PopupNotificationState initialState) : base(popupNotificationService)
    {
        State = initialState;
    }

    public event Action<ITwoStatePopupNotification>? StateChanged;


    /// <summary>
    /// The order matters: the state is set before StateChanged fires, so handlers read the new
    /// value, and only then come bring-into-view and the close call with false.
    /// </summary>
    protected void ChangeStateAndFadeOut(PopupNotificationState newState)
    {
        State = newState;
        StateChanged.Raise(this);

        InvokeBringIntoView();
        InvokeClosed(false);
    }
}
