using System.Collections.Generic;
using Core.Tools.Collections;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

/// <summary>
/// Creates an independent per-side storage for the given order.
/// </summary>
public interface IMarketDepthModelPerQuoteTypeStorageFactory
{
    IMarketDepthModelPerQuoteTypeStorage Create(IComparer<decimal> pricesComparer);
}
