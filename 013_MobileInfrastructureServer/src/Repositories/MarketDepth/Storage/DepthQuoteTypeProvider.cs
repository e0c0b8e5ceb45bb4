using System;
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

[Export(InstanceKind.Transient, typeof(IDepthQuoteTypeProvider))]
public class DepthQuoteTypeProvider : IDepthQuoteTypeProvider
{
    public MarketDepthQuoteType GetQuoteType(ProtoDepthQuote protoDepthQuote)
    {
        // A quote with Ask set is an ask, one with Bid set a bid. A quote with neither field set is
        // invalid.
        return protoDepthQuote.ShouldSerializeAsk() ? MarketDepthQuoteType.Ask
            : protoDepthQuote.ShouldSerializeBid() ? MarketDepthQuoteType.Bid
            : throw new InvalidOperationException($"Depth quote {protoDepthQuote.Id} has neither ask nor bid.");
    }
}
