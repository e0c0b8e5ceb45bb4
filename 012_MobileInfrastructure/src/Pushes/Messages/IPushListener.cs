/*
 * Receives pushes as IPush objects, not as raw IPushData dictionaries.
 */
using Mobile.Infrastructure.Pushes.Messages.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages
{
    public interface IPushListener
    {
        void OnPushReceived(IPush push);
    }
}
