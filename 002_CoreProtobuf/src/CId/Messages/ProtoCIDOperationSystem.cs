/*
 * Two mobile platforms; neither member uses the value zero.
 */
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public enum ProtoCIDOperationSystem
    {
        Android = 1,
        Ios = 2,
    }
}
