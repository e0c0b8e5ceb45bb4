using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

[Export(InstanceKind.Transient, typeof(IDepthQuoteTypeProvider))]
public class DepthQuoteTypeProvider : IDepthQuoteTypeProvider
{
    public MarketDepthQuoteType GetQuoteType(ProtoDepthQuote protoDepthQuote)
    {
        // A quote with Ask set is an ask. Every other quote, including one with neither field set,
        // counts as a bid.
        return protoDepthQuote.ShouldSerializeAsk() ? MarketDepthQuoteType.Ask : MarketDepthQuoteType.Bid;
    }
}
