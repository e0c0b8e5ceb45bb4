/*
 * Market depth model that can be cleared, or updated from a DepthEvent.
 */
namespace Mobile.Domain.Symbols.MarketDepth
{
    public interface IUpdateableMarketDepthModel : IMarketDepthModel, IMarketDepthItemsSource
    {
        void ClearMarketDepth();

        void UpdateMarketDepth(DepthEvent depthEvent);
    }
}
