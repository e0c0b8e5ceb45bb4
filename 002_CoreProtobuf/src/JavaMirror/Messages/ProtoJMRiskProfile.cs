/*
 * Three risk levels numbered 1 to 3, with no zero member.
 */
using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public enum ProtoJMRiskProfile
    {
        CONSERVATIVE = 1,
        MODERATE = 2,
        AGGRESSIVE = 3,
    }
}
