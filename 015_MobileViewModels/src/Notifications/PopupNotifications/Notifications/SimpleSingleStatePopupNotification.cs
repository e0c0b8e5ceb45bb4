/*
 * Gives a concrete single-state popup a caption, a description and an optional dismissal interval,
 * all fixed at construction; the state goes to the base.
 */
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications.PopupNotifications.Notifications;

public class SimpleSingleStatePopupNotification : SingleStatePopupNotificationBase
{
    public SimpleSingleStatePopupNotification(IPopupNotificationService popupNotificationService,
        PopupNotificationState popupNotificationState, string caption, string description,
        TimeSpan? dismissalInterval = null) : base(popupNotificationService, popupNotificationState)
    {
        // The interval defaults to null. The factory passes Timeout.InfiniteTimeSpan for
        // notifications that stay until dismissed manually.
        DismissInterval = dismissalInterval;
        Description = description;
        Caption = caption;
    }

    public override string Caption { get; }

    public override string Description { get; }

    public override TimeSpan? DismissInterval { get; }
}
