/*
 * Creates a copy deals loader bound to one strategy provider.
 */
namespace Mobile.Domain.Copy.StrategyProviders.History
{
    public interface ICopyStrategyProviderDealsLoaderFactory
    {
        ICopyDealsLoader Create(IStrategyProvider strategyProvider);
    }
}
