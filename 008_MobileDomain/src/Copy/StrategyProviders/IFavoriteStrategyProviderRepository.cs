/*
 * Favourite strategy provider repository that also reports its ready status.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Copy.StrategyProviders;

public interface IFavoriteStrategyProviderRepository : IReadyStatusProviderExtended, IStrategyProviderRepositoryBase
{
}
