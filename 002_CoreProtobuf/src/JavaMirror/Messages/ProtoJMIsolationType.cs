/*
 * A two-valued wire enum whose default value, 0, is NOT_ISOLATED.
 */
using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public enum ProtoJMIsolationType
    {
        NOT_ISOLATED = 0,
        ISOLATED = 1,
    }
}
