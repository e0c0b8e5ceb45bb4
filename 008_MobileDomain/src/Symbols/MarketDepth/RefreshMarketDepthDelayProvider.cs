/*
 * Supplies the two delays of the market depth refresh loop: five seconds before a finished round
 * restarts, and five seconds of waiting while the connection is slow.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Symbols.MarketDepth.Cached;

namespace Mobile.Domain.Symbols.MarketDepth
{
    [Export(InstanceKind.SingleInstancePerContext, typeof(IRefreshMarketDepthDelayProvider))]
    public class RefreshMarketDepthDelayProvider : IRefreshMarketDepthDelayProvider
    {
        public TimeSpan RestartDelay => 5.Seconds();

        public TimeSpan SlowConnectionWaitDelay => 5.Seconds();
    }
}
