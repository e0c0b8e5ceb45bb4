/*
 * Keeps the market depth for each symbol as two single-side stores, with asks ordered by ascending
 * price and bids by descending price. Each incoming server event is translated twice, once per
 * side, and each half goes to its own store, so one event updates both sides of a symbol. Reads
 * pick a store by quote type, and clears act on both stores.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

[Export(InstanceKind.Singleton, typeof(IMarketDepthModelStorage))]
public class MarketDepthModelStorage : IMarketDepthModelStorage
{
    private readonly IMarketDepthModelPerQuoteTypeStorage _askModelPerQuoteTypeStorage;
    private readonly IMarketDepthModelPerQuoteTypeStorage _bidModelPerQuoteTypeStorage;
    private readonly IDepthEventTranslator _depthEventTranslator;

    public MarketDepthModelStorage(IMarketDepthModelPerQuoteTypeStorageFactory marketDepthModelPerQuoteTypeStorageFactory,
        IDepthEventTranslator depthEventTranslator,
        IMarketDepthPricesComparerFactory marketDepthPricesComparerFactory)
    {
        _depthEventTranslator = depthEventTranslator;
        
        // Both storages come from the same factory and differ only in the comparer they get.
        var bidPricesComparer = marketDepthPricesComparerFactory.Create(MarketDepthQuoteType.Bid);
        var askPricesComparer = marketDepthPricesComparerFactory.Create(MarketDepthQuoteType.Ask);
        _bidModelPerQuoteTypeStorage = marketDepthModelPerQuoteTypeStorageFactory.Create(bidPricesComparer);
        _askModelPerQuoteTypeStorage = marketDepthModelPerQuoteTypeStorageFactory.Create(askPricesComparer);
    }

    public void ClearMarketDepthForSymbolId(long symbolId)
    {
        _bidModelPerQuoteTypeStorage.ClearModelForSymbol(symbolId);
        _askModelPerQuoteTypeStorage.ClearModelForSymbol(symbolId);
    }

    public IMarketDepthModel GetMarketDepthForSymbol(ISymbol symbol, MarketDepthQuoteType marketDepthQuoteType)
    {
        // Any type other than Ask reads the bid store.
        return marketDepthQuoteType == MarketDepthQuoteType.Ask
            ? _askModelPerQuoteTypeStorage.GetModelForSymbol(symbol)
            : _bidModelPerQuoteTypeStorage.GetModelForSymbol(symbol);
    }

    public void UpdateMarketDepth(ISymbol symbolModel, ProtoDepthEvent protoDepthEvent)
    {
        // Both translations finish before either store changes, so a quote with no type throws
        // before any model is touched.
        var askDepthEvent = _depthEventTranslator.ToDomain(protoDepthEvent, MarketDepthQuoteType.Ask);
        var bidDepthEvent = _depthEventTranslator.ToDomain(protoDepthEvent, MarketDepthQuoteType.Bid);

        _askModelPerQuoteTypeStorage.UpdateMarketDepth(symbolModel, askDepthEvent);
        _bidModelPerQuoteTypeStorage.UpdateMarketDepth(symbolModel, bidDepthEvent);
    }

    public void Clear()
    {
        // Drops the models on both sides; unlike ClearMarketDepthForSymbolId, existing instances
        // are forgotten rather than emptied.
        _askModelPerQuoteTypeStorage.Clear();
        _bidModelPerQuoteTypeStorage.Clear();
    }

    public IMarketDepthModel GetBidMarketDepthForSymbol(ISymbol symbol)
    {
        return _bidModelPerQuoteTypeStorage.GetModelForSymbol(symbol);
    }

    public IMarketDepthModel GetAskMarketDepthForSymbol(ISymbol symbol)
    {
        return _askModelPerQuoteTypeStorage.GetModelForSymbol(symbol);
    }
}
