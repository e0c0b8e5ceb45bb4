/*
 * Converts server renko messages into bid-only ChartQuote values. Each quote takes its time from
 * epoch milliseconds and its bid from the server quote encoding, converted through decimal to
 * double. The ask is always null and the trusted-server-time flag is always set.
 */
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Domain.ChartSource;

namespace Mobile.Infrastructure.Server.ChartSource.RenkoBars;

[Export(InstanceKind.PerDependency, typeof(IProtoRenkoBidTranslator))]
public class ProtoRenkoBidTranslator : IProtoRenkoBidTranslator
{
    public ChartQuote Translate(ProtoRenkoBid protoRenkoBid)
    {
        var time = protoRenkoBid.Timestamp.GetDateTimeFromMilliseconds();
        var bid = protoRenkoBid.Price.ToDecimalFromServerQuote();

        return new ChartQuote(time, (double)bid, null, true);
    }

    /// <summary>
    /// The response's start price and timestamp become the quote that seeds the aggregator's first
    /// price band.
    /// </summary>
    public ChartQuote TranslateInitialQuote(ProtoGetRenkoRes protoGetRenkoRes)
    {
        var time = protoGetRenkoRes.StartTimestamp.GetDateTimeFromMilliseconds();
        var bid = protoGetRenkoRes.StartPrice.ToDecimalFromServerQuote();

        return new ChartQuote(time, (double)bid, null, true);
    }
}
