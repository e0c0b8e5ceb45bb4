/*
 * Creates single-side model storages that share the injected model factory; each call returns a
 * new, empty storage bound to the given comparer, which lets MarketDepthModelStorage call it once
 * per side to get separate ask and bid stores.
 */
using System.Collections.Generic;
using Core.Container;
using Core.Tools;
using Core.Tools.Collections;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

[Export(InstanceKind.Transient, typeof(IMarketDepthModelPerQuoteTypeStorageFactory))]
public class MarketDepthModelPerQuoteTypeStorageFactory : IMarketDepthModelPerQuoteTypeStorageFactory
{
    private readonly IMarketDepthModelFactory _marketDepthModelFactory;

    public MarketDepthModelPerQuoteTypeStorageFactory(IMarketDepthModelFactory marketDepthModelFactory)
    {
        _marketDepthModelFactory = marketDepthModelFactory;
    }

    public IMarketDepthModelPerQuoteTypeStorage Create(IComparer<decimal> pricesComparer)
    {
        return new MarketDepthModelPerQuoteTypeStorage(_marketDepthModelFactory, pricesComparer);
    }
}
