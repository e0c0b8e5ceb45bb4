/*
 * Picks the price order for a book side: Ask orders ascending, and any other type, Bid included,
 * orders descending by swapping the CompareTo operands, which puts 10.5 before 10.2.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Collections;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

[Export(InstanceKind.Transient, typeof(IMarketDepthPricesComparerFactory))]
public class MarketDepthPricesComparerFactory : IMarketDepthPricesComparerFactory
{
    public IComparer<decimal> Create(MarketDepthQuoteType quoteType)
    {
        return quoteType == MarketDepthQuoteType.Ask
            ? new RelayComparer<decimal>((x, y) => x.CompareTo(y))
            : new RelayComparer<decimal>((x, y) => y.CompareTo(x));
    }
}
