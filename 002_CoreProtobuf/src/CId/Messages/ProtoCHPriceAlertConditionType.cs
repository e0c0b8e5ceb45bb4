using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// When a price alert fires: once the watched price is at or above, or at or below, the alert's price.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCHPriceAlertConditionType
    {
        GREATER_OR_EQUAL = 1,
        LESS_OR_EQUAL = 2,
    }
}
