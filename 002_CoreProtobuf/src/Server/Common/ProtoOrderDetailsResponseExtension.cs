/*
 * Pulls the symbol id out of an order details response, through its order snapshot's trade data.
 */
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

public static class ProtoOrderDetailsResponseExtension
{
    public static long ExtractSymbolId( this ProtoOrderDetailsRes protoOrderDetailsRes )
        => protoOrderDetailsRes.OrderSnapshot.TradeData.SymbolId;
}
