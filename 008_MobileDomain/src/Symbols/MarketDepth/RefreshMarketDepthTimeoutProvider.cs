using System;
using Core.Container;
using Mobile.Domain.Symbols.MarketDepth.Cached;

namespace Mobile.Domain.Symbols.MarketDepth
{
    [Export(InstanceKind.SingleInstancePerContext, typeof(IRefreshMarketDepthTimeoutProvider))]
    public class RefreshMarketDepthTimeoutProvider : IRefreshMarketDepthTimeoutProvider
    {
        /// <summary>
        /// A single value from Constants, the same on every read.
        /// </summary>
        public TimeSpan Timeout => Constants.RefreshMarketDepthTimeout;
    }
}
