using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

/// <summary>
/// Converts one server quote, reading the price of its side.
/// </summary>
public interface IDepthQuoteTranslator
{
    DepthQuote ToDomain(ProtoDepthQuote protoDepthQuote);
}
