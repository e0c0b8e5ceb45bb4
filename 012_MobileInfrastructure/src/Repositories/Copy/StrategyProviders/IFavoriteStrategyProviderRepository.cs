using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders;

public interface IFavoriteStrategyProviderRepository : IReadyStatusProviderExtended, IStrategyProviderRepositoryBase
{
}
