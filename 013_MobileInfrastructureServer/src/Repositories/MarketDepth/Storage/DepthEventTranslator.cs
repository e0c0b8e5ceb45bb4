/*
 * Turns a server depth event into a domain depth event for one side of the book, keeping only new
 * quotes of the given type and converting each one with the quote translator.
 */
using System.Linq;
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

[Export(InstanceKind.Transient, typeof(IDepthEventTranslator))]
public class DepthEventTranslator : IDepthEventTranslator
{
    private readonly IDepthQuoteTranslator _depthQuoteTranslator;
    private readonly IDepthQuoteTypeProvider _depthQuoteTypeProvider;

    public DepthEventTranslator(IDepthQuoteTypeProvider depthQuoteTypeProvider,
        IDepthQuoteTranslator depthQuoteTranslator)
    {
        _depthQuoteTypeProvider = depthQuoteTypeProvider;
        _depthQuoteTranslator = depthQuoteTranslator;
    }

    public DepthEvent ToDomain(ProtoDepthEvent protoDepthEvent, MarketDepthQuoteType marketDepthQuoteType)
    {
        // Deleted quotes pass through to either side unfiltered, and a new quote with neither ask
        // nor bid set makes the type provider throw while the filter runs.
        return new DepthEvent(protoDepthEvent.NewQuotes
            .Where(quote => _depthQuoteTypeProvider.GetQuoteType(quote) == marketDepthQuoteType)
            .Select(_depthQuoteTranslator.ToDomain).ToArray(), protoDepthEvent.DeletedQuotes);
    }
}
