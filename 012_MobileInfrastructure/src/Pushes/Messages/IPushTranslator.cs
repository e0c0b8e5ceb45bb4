/*
 * Converts one raw IPushData dictionary into the IPush notification model.
 */
using Mobile.Infrastructure.Pushes.Messages.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages
{
    public interface IPushTranslator
    {
        IPush Translate(IPushData messageData);
    }
}
