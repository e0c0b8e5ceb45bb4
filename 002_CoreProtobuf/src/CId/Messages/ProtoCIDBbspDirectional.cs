using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// Direction a trading signal expects.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCIDBbspDirectional
    {
        Bullish = 1,
        Bearish = 2,
        Neutral = 3,
    }
}
