/*
 * Contract for keeping depth models per symbol for one quote side: reading, updating and clearing
 * one symbol or all.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

public interface IMarketDepthModelPerQuoteTypeStorage
{
    void ClearModelForSymbol(long symbolId);

    IMarketDepthModel GetModelForSymbol(ISymbol symbolModel);

    void UpdateMarketDepth(ISymbol symbolModel, DepthEvent depthEvent);

    void Clear();
}
