/*
 * Contract for depth storage of both book sides: a raw server event updates a symbol's ask and bid
 * models together, and each side can be read, or cleared per symbol or all at once.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

public interface IMarketDepthModelStorage
{
    void ClearMarketDepthForSymbolId(long symbolId);

    IMarketDepthModel GetMarketDepthForSymbol(ISymbol symbol, MarketDepthQuoteType marketDepthQuoteType);

    IMarketDepthModel GetBidMarketDepthForSymbol(ISymbol symbol);

    IMarketDepthModel GetAskMarketDepthForSymbol(ISymbol symbol);

    void UpdateMarketDepth(ISymbol symbolModel, ProtoDepthEvent protoDepthEvent);

    void Clear();
}
