/*
 * Contract for creating a single-side model storage whose models order prices by the given
 * comparer.
 */
using System.Collections.Generic;
using Core.Tools.Collections;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

public interface IMarketDepthModelPerQuoteTypeStorageFactory
{
    IMarketDepthModelPerQuoteTypeStorage Create(IComparer<decimal> pricesComparer);
}
