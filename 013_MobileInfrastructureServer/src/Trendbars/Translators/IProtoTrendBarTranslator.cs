/*
 * Converts a protobuf trend bar into a domain TrendBar, given an int digits count and a ulong
 * close price.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.Trendbars.Translators;

public interface IProtoTrendBarTranslator
{
    TrendBar Translate(ProtoTrendbar protoTrendbar, int digits, ulong closePrice);
}
