using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// Error codes of the account (cTrader ID) server. They travel as text (the member name) in
    /// errorCode fields; the numbers only order them.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCHErrorCode
    {
        CH_SYMBOL_HAS_BEEN_DISABLED = 1,
        CH_MAX_LEVEL_SUBSCRIBED_MARKET_DEPTH_REACHED = 2,
        CH_SYMBOLS_WERE_DISABLED = 3,
    }
}
