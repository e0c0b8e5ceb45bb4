/*
 * Protobuf enum of two values; UNLIMITED, at zero, is the default.
 */
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public enum ProtoAccountLifetimeType
    {
        UNLIMITED = 0,
        LIMITED = 1,
    }
}
