/*
 * Common repository of strategy providers: lookup by id, a live item collection, readiness and
 * loading status. GetStrategyProviderOrNullAsync wraps its result in a TryResult, and
 * LoadMoreAsync fetches another batch and reports a bool; both take a standard CancellationToken.
 */
using System.Threading;
using System.Threading.Tasks;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.TryResult;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public interface IStrategyProviderRepositoryBase : IItemByIdProvider<IStrategyProvider>, IReadyStatusProviderExtended, ILoadingStatusProvider
    {
        IRepositoryItems<IStrategyProvider> StrategyProviders { get; }
        Task<TryResult<IStrategyProvider>> GetStrategyProviderOrNullAsync(long strategyProviderId, CancellationToken cancellationToken);
        Task<bool> LoadMoreAsync(CancellationToken cancellationToken);
    }
}
