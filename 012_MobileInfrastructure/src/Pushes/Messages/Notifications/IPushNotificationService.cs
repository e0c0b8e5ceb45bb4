
/*
 * Declares a service that receives each incoming push message.
 */
namespace Mobile.Infrastructure.Pushes.Messages.Notifications;

public interface IPushNotificationService
{
    void OnPushReceived(IPush push);
}
