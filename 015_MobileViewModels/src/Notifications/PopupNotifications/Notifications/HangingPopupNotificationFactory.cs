/*
 * Builds hanging popup notifications that share the injected notification service, one method per
 * state: Success, Error or Information.
 */
using Core.Container;
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications.PopupNotifications.Notifications;

[Export(InstanceKind.Singleton, typeof(IHangingPopupNotificationFactory))]
public class HangingPopupNotificationFactory : IHangingPopupNotificationFactory
{
    private readonly IPopupNotificationService _notificationService;

    public HangingPopupNotificationFactory(IPopupNotificationService notificationService)
    {
        _notificationService = notificationService;
    }

    /// <summary>
    /// The caption and description are passed through unchanged; only the state differs between the
    /// three methods.
    /// </summary>
    public IHangingPopupNotification CreateSuccess(string caption, string description)
    {
        return new HangingPopupNotification(_notificationService, PopupNotificationState.Success, caption,
            description);
    }

    public IHangingPopupNotification CreateError(string caption, string description)
    {
        return new HangingPopupNotification(_notificationService, PopupNotificationState.Error, caption, description);
    }

    public IHangingPopupNotification CreateInformation(string caption, string description)
    {
        return new HangingPopupNotification(_notificationService, PopupNotificationState.Information, caption,
            description);
    }
}
