using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Infrastructure.Server.Symbol.Quotes;

/// <summary>
/// Turns a server spot event into a domain quote. Prices come in server quote units (1/100000 of the
/// price); a price the server did not send stays null, so the symbol keeps its stored value. A plain
/// spot event carries no open, high or low.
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
            null,
            null,
            null,
            protoSpotEvent.ShouldSerializeTimestamp() ? protoSpotEvent.Timestamp : null);
    }
}
