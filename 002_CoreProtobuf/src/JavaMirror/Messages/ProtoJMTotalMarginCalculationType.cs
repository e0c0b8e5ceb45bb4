/*
 * Protobuf enum with MAX, SUM and NET; MAX is 0, the type's default.
 */
using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public enum ProtoJMTotalMarginCalculationType
    {
        MAX = 0,
        SUM = 1,
        NET = 2,
    }
}
