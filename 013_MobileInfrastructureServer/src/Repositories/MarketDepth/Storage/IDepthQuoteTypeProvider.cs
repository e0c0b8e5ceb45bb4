using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

/// <summary>
/// Ask when the Ask field is set, otherwise Bid.
/// </summary>
public interface IDepthQuoteTypeProvider
{
    MarketDepthQuoteType GetQuoteType(ProtoDepthQuote protoDepthQuote);
}
