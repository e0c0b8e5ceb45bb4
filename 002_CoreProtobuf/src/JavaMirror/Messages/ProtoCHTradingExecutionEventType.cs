using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Kind of a ProtoJMTradingExecutionEvent.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCHTradingExecutionEventType
    {
        DealFilled = 1,
        DealClosed = 2,
        BalanceOperation = 3,
    }
}
