using System;

namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    /// <summary>
    /// A copy of a market depth book whose levels move with the spot quote between refreshes.
    /// </summary>
    public interface IMarketDepthCachedModel : IMarketDepthItemsSource, IDisposable
    {
    }
}
