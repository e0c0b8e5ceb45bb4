using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

public interface IMarketDepthModelStorage
{

    void ClearMarketDepthForSymbolId(long symbolId);

    IMarketDepthModel GetMarketDepthForSymbol(ISymbol symbol, MarketDepthQuoteType marketDepthQuoteType);

    /// <summary>
    /// Takes raw proto events, unlike the per-type storage, which takes a translated DepthEvent.
    /// </summary>
    void UpdateMarketDepth(ISymbol symbolModel, ProtoDepthEvent protoDepthEvent);

    void Clear();
}
