/*
 * Picks a deep link out of a push notification's key/value payload. A "deeplink" entry always
 * wins; failing that, a chat-message event may supply its link through "deep_link_info". Null is
 * returned when neither applies.
 */
using System.Collections.Generic;
using Core.Container;

namespace Mobile.Infrastructure.DeepLinks;

[Export(typeof(INotificationDeepLinkExtractor), InstanceKind.Global)]
public class NotificationDeepLinkExtractor : INotificationDeepLinkExtractor
{
    public const string DeepLink = "deeplink";
    private const string EventType = "event_type";
    private const string NotificationChatMessage = "NOTIFICATION_CHAT_MESSAGE";
    private const string DeepLinkInfo = "deep_link_info";
    
    public string Extract(IDictionary<string, string> parameters)
    {
        if (parameters.TryGetValue(DeepLink, out var deepLink))
        {
            return deepLink;
        }
        
        // The `is` pattern compares the event type by exact ordinal equality, so a different
        // letter case does not match.
        if (parameters.TryGetValue(EventType, out var type) && type is NotificationChatMessage)
        {
            if (parameters.TryGetValue(DeepLinkInfo, out var deepLinkInfo))
                return deepLinkInfo;
        }
        
        return null;
    }
}
