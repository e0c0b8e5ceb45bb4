using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Infrastructure.Server.Symbol.Quotes;

/// <summary>
/// Turns a server spot event into a domain quote. Prices come in server quote units (1/100000 of the
/// price); a price the server did not send stays null, so the symbol keeps its stored value. The day's
/// open, high and low come with a spot event when the server sends them.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IProtoSpotEventToSpotQuoteTranslator))]
public class ProtoSpotEventToSpotQuoteTranslator : IProtoSpotEventToSpotQuoteTranslator
{
    public ISpotQuote Translate(ProtoSpotEvent protoSpotEvent)
    {
        return new SpotQuote(
            protoSpotEvent.SymbolId,
            protoSpotEvent.Ask.ToDecimalFromServerQuote(protoSpotEvent.ShouldSerializeAsk()),
            protoSpotEvent.Bid.ToDecimalFromServerQuote(protoSpotEvent.ShouldSerializeBid()),
            protoSpotEvent.DailyOpen.ToDecimalFromServerQuote(protoSpotEvent.ShouldSerializeDailyOpen()),
            protoSpotEvent.DailyHigh.ToDecimalFromServerQuote(protoSpotEvent.ShouldSerializeDailyHigh()),
            protoSpotEvent.DailyLow.ToDecimalFromServerQuote(protoSpotEvent.ShouldSerializeDailyLow()),
            protoSpotEvent.ShouldSerializeTimestamp() ? protoSpotEvent.Timestamp : null);
    }
}
