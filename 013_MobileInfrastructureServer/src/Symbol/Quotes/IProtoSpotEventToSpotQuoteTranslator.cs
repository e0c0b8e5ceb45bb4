/*
 * Translates a proto spot event into a spot quote.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Infrastructure.Server.Symbol.Quotes
{
    public interface IProtoSpotEventToSpotQuoteTranslator
    {
        ISpotQuote Translate(ProtoSpotEvent protoSpotEvent);
    }
}
