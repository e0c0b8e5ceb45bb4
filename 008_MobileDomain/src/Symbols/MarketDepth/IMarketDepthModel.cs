/*
 * Market depth source that also exposes an optional maximum volume.
 */
namespace Mobile.Domain.Symbols.MarketDepth
{
    public interface IMarketDepthModel : IMarketDepthItemsSource
    {
        decimal? MaxVolume { get; }
    }
}
