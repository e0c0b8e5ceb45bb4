/*
 * Supplies the TimeSpan timeout for a market depth refresh.
 */
using System;

namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    public interface IRefreshMarketDepthTimeoutProvider
    {
        TimeSpan Timeout { get; }
    }
}
