using System;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.Trendbars.Translators;

[Export(typeof(IProtoTrendBarTranslator))]
public sealed class ProtoTrendBarTranslator : IProtoTrendBarTranslator
{
    private static readonly DateTime UnixEpoch = new(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Open and high are unsigned deltas from Low; the close is given by the caller (usually
    /// Low + DeltaClose). The open time is the bar's UTC minute since 1970.
    /// </summary>
    public TrendBar Translate(ProtoTrendbar protoTrendbar, int digits, ulong closePrice)
    {
        var low = protoTrendbar.Low;
        var open = checked(low + (long)protoTrendbar.DeltaOpen);
        var high = checked(low + (long)protoTrendbar.DeltaHigh);
        var openTime = UnixEpoch.AddMinutes(protoTrendbar.UtcTimestampInMinutes);

        return TrendBarFactory.Create(
            openTime,
            Math.Round(open.ToDoubleFromServerQuote(), digits),
            Math.Round(high.ToDoubleFromServerQuote(), digits),
            Math.Round(low.ToDoubleFromServerQuote(), digits),
            Math.Round(closePrice.ToDoubleFromServerQuote(), digits),
            protoTrendbar.Volume);
    }
}
