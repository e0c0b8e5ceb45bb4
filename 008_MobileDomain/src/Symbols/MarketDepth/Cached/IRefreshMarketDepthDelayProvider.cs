/*
 * Supplies two TimeSpan delays: a restart delay and a wait delay for slow connections.
 */
using System;

namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    public interface IRefreshMarketDepthDelayProvider
    {
        TimeSpan RestartDelay { get; }
        TimeSpan SlowConnectionWaitDelay { get; }
    }
}
