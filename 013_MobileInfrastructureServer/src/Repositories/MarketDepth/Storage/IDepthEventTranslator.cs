/*
 * Contract for converting a server depth event into a domain event for one quote side.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

public interface IDepthEventTranslator
{
    DepthEvent ToDomain(ProtoDepthEvent protoDepthEvent, MarketDepthQuoteType marketDepthQuoteType);
}
