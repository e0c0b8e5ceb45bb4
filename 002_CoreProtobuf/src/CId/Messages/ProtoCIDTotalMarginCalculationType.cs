/*
 * Three margin calculation modes; MARGIN_MAX is zero, so it is the enum's default value.
 */
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public enum ProtoCIDTotalMarginCalculationType
    {
        MARGIN_MAX = 0,
        MARGIN_SUM = 1,
        MARGIN_NET = 2,
    }
}
