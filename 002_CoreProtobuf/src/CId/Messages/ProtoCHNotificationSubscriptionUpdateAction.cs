using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// What happened to a notification subscription. The ProtoCHngasua* names are the short forms
    /// used by the alert services and share the values.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCHNotificationSubscriptionUpdateAction
    {
        NOTIFICATION_SUBSCRIPTION_CREATED = 1,
        NOTIFICATION_SUBSCRIPTION_UPDATED = 2,
        NOTIFICATION_SUBSCRIPTION_REMOVED = 3,
        NOTIFICATION_SUBSCRIPTION_TRIGGERED = 4,
        ProtoCHngasuaCreate = NOTIFICATION_SUBSCRIPTION_CREATED,
        ProtoCHngasuaUpdate = NOTIFICATION_SUBSCRIPTION_UPDATED,
        ProtoCHngasuaRemove = NOTIFICATION_SUBSCRIPTION_REMOVED,
        ProtoCHngasuaTriggered = NOTIFICATION_SUBSCRIPTION_TRIGGERED,
    }
}
