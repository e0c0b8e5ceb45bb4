/*
 * Wire numbers 1 to 4 for logged account operations; 0 names no member.
 */
using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public enum ProtoJMLogRecordOperationType
    {
        DEPOSIT = 1,
        WITHDRAW = 2,
        START_PROVIDER = 3,
        STOP_PROVIDER = 4,
    }
}
