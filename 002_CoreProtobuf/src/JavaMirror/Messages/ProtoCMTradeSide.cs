using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Side of a copied trade.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCMTradeSide
    {
        Buy = 1,
        Sell = 2,
    }
}
