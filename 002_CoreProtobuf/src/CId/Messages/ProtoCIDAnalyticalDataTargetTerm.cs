/*
 * Two term values on the wire, 1 and 2; neither is zero.
 */
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public enum ProtoCIDAnalyticalDataTargetTerm
    {
        ShortTerm = 1,
        LongTerm = 2,
    }
}
