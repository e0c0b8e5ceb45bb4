/*
 * Creates SimpleSingleStatePopupNotification instances that share the injected notification
 * service. Success and Error always get a null dismissal interval, while Information can take a
 * custom interval or an infinite one.
 */
using Core.Container;
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications.PopupNotifications.Notifications;

[Export(InstanceKind.Singleton, typeof(ISingleStatePopupNotificationFactory))]
public class SingleStatePopupNotificationFactory : ISingleStatePopupNotificationFactory
{
    private readonly IPopupNotificationService _notificationService;

    public SingleStatePopupNotificationFactory(IPopupNotificationService notificationService)
    {
        _notificationService = notificationService;
    }

    public ISingleStatePopupNotification CreateSuccess(string caption, string description)
    {
        return new SimpleSingleStatePopupNotification(_notificationService, PopupNotificationState.Success,
            caption, description, null);
    }

    public ISingleStatePopupNotification CreateError(string caption, string description)
    {
        return new SimpleSingleStatePopupNotification(_notificationService, PopupNotificationState.Error,
            caption, description, null);
    }

    /// <summary>
    /// This is the same as CreateInformationWithInterval with a null interval.
    /// </summary>
    public ISingleStatePopupNotification CreateInformation(string caption, string description)
    {
        return CreateInformationWithInterval(caption, description, null);
    }

    public ISingleStatePopupNotification CreateInformationWithInterval(string caption, string description,
        TimeSpan? dismissalInterval)
    {
        return new SimpleSingleStatePopupNotification(_notificationService, PopupNotificationState.Information,
            caption, description, dismissalInterval);
    }

    public ISingleStatePopupNotification CreateInformationWhichStaysUntilDismissedManually(string caption,
        string description)
    {
        // Timeout.InfiniteTimeSpan (-1 ms) is passed rather than null, so the interval is explicit
        // instead of defaulted.
        return CreateInformationWithInterval(caption, description, Timeout.InfiniteTimeSpan);
    }
}
