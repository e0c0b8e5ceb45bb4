/*
 * Three trading account kinds, sent as the numbers 0, 1 and 2.
 */
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public enum ProtoCHTraderAccountType
    {
        HEDGED = 0,
        NETTED = 1,
        SPREAD_BETTING = 2,
    }
}
