/*
 * Maps a protobuf trade side to the domain: BUY and SELL convert directly, and any other value
 * goes to UnknownEnumHelper with Buy as the fallback.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Traders;
using Mobile.Infrastructure.Server.Services;

namespace Mobile.Infrastructure.Server.Extensions;

public static class ProtoTradeSideExtensions
{
    public static TradeSide ToTradeSide(this ProtoTradeSide positionSide) =>
        positionSide switch
        {
            ProtoTradeSide.BUY => TradeSide.Buy,
            ProtoTradeSide.SELL => TradeSide.Sell,
            _ => UnknownEnumHelper.HandleUnknownEnumValue(positionSide, TradeSide.Buy, nameof(ProtoTradeSideExtensions))
        };
}
