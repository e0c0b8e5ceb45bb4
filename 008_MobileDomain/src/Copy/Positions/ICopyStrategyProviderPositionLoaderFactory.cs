/*
 * Creates a position loader for one strategy provider id.
 */
namespace Mobile.Domain.Copy.Positions
{
    public interface ICopyStrategyProviderPositionLoaderFactory
    {
        ICopyPositionLoader Create(long strategyProviderId);
    }
}
