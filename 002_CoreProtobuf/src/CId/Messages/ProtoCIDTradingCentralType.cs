/*
 * Four asset classes numbered from 1. No member is zero, so default(ProtoCIDTradingCentralType)
 * matches none of them.
 */
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public enum ProtoCIDTradingCentralType
    {
        TRADING_CENTRAL_FOREX = 1,
        TRADING_CENTRAL_INDICES = 2,
        TRADING_CENTRAL_STOCKS = 3,
        TRADING_CENTRAL_COMMODITIES = 4,
    }
}
