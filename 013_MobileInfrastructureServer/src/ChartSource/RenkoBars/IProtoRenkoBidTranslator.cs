/*
 * Turns a renko bid message into a chart quote, and a renko reply into its initial quote.
 */
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Domain.ChartSource;

namespace Mobile.Infrastructure.Server.ChartSource.RenkoBars;

public interface IProtoRenkoBidTranslator
{
    ChartQuote Translate(ProtoRenkoBid protoRenkoBid);

    ChartQuote TranslateInitialQuote(ProtoGetRenkoRes protoGetRenkoRes);
}
