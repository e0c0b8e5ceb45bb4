using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// What happened to a trading account linked to the cTID.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCHTraderAccountUpdateAction
    {
        Added = 1,
        Modified = 2,
        Removed = 3,
    }
}
