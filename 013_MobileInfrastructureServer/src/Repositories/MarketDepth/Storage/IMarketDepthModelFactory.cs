/*
 * Contract for creating an updateable depth model for a symbol, ordered by the given price
 * comparer.
 */
using System.Collections.Generic;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

public interface IMarketDepthModelFactory
{
    IUpdateableMarketDepthModel Create(ISymbol symbolModel, IComparer<decimal> pricesComparer);
}
