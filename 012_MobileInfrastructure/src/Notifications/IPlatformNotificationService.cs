/*
 * Declares a void Show that takes one IPlatformNotification.
 */
namespace Mobile.Infrastructure.Notifications
{
    public interface IPlatformNotificationService
    {
        void Show(IPlatformNotification notification);
    }
}
