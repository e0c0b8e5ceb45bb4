/*
 * A wire enum of trading styles, numbered from 1, so no member has the value 0.
 */
using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public enum ProtoCHTradingStyle
    {
        SCALPING = 1,
        DAY_TRADING = 2,
        SWING_TRADING = 3,
        POSITION_TRADING = 4,
    }
}
