/*
 * Cache of providers keyed by long id: AddIfNew inserts, and Get reads a provider back by that id.
 */
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders
{
    public interface IStrategyProvidersCache
    {
        void AddIfNew(IStrategyProvider strategyProvider);

        IStrategyProvider Get(long strategyProviderId);
    }
}
