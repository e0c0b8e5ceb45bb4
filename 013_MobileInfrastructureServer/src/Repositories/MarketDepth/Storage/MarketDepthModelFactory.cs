/*
 * Creates each depth model as a new MarketDepthModel for the symbol and passes the comparer
 * through unchanged; nothing is cached, so every call yields a separate model.
 */
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Collections;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

[Export(InstanceKind.Transient, typeof(IMarketDepthModelFactory))]
public class MarketDepthModelFactory : IMarketDepthModelFactory
{
    public IUpdateableMarketDepthModel Create(ISymbol symbolModel, IComparer<decimal> pricesComparer)
    {
        return new MarketDepthModel(symbolModel, pricesComparer);
    }
}
