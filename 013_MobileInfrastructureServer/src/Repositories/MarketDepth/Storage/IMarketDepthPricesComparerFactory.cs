using System.Collections.Generic;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

public interface IMarketDepthPricesComparerFactory
{
    /// <summary>
    /// Ascending for Ask, descending for every other type.
    /// Price ordering depends on quote type, hence one comparer per type.
    /// </summary>
    IComparer<decimal> Create(MarketDepthQuoteType quoteType);
}
