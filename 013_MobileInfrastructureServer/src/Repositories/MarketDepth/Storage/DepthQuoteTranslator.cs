/*
 * Converts one server depth quote to a domain quote, taking the price from the Ask or Bid field by
 * the quote's type and combining the whole and fractional size.
 */
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

[Export(InstanceKind.Transient, typeof(IDepthQuoteTranslator))]
public class DepthQuoteTranslator : IDepthQuoteTranslator
{
    private readonly IDepthQuoteTypeProvider _depthQuoteTypeProvider;

    public DepthQuoteTranslator(IDepthQuoteTypeProvider depthQuoteTypeProvider)
    {
        _depthQuoteTypeProvider = depthQuoteTypeProvider;
    }

    public DepthQuote ToDomain(ProtoDepthQuote protoDepthQuote)
    {
        var quoteType = _depthQuoteTypeProvider.GetQuoteType(protoDepthQuote);
        var quoteValue = quoteType == MarketDepthQuoteType.Ask
            ? protoDepthQuote.Ask
            : protoDepthQuote.Bid;
        var size = (decimal) protoDepthQuote.Size;
        // Without the fractional field set, the size stays a whole number.
        if (protoDepthQuote.ShouldSerializeFractionalSize())
        {
            // FractionalSize counts hundredths: Size 5 with FractionalSize 25 gives 5 + 25/100 =
            // 5.25.
            size += (decimal) protoDepthQuote.FractionalSize / 100;
        }

        return new DepthQuote(protoDepthQuote.Id, quoteValue.ToDecimalFromServerQuote(), size);
    }
}
