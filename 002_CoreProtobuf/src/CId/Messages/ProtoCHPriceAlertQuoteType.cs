using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// Which price of the symbol a price alert watches.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCHPriceAlertQuoteType
    {
        BID = 1,
        ASK = 2,
    }
}
