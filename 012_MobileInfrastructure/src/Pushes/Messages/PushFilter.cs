/*
 * Rejects pushes whose event_type field is exactly NOTIFICATION_CHAT_MESSAGE and accepts every
 * other push, including ones with no event_type key.
 */
using Core.Container;

namespace Mobile.Infrastructure.Pushes.Messages
{
    [Export(InstanceKind.SingleInstancePerApplication, typeof(IPushFilter))]
    public class PushFilter : IPushFilter
    {
        public bool Matches(IPushData pushData)
        {
            if (pushData.Data.TryGetValue("event_type", out var eventType) && eventType == "NOTIFICATION_CHAT_MESSAGE")
            {
                return false;
            }

            return true;
        }
    }
}
