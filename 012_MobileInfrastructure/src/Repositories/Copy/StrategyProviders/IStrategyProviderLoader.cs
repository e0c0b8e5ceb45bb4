/*
 * Loads strategy providers asynchronously under a standard CancellationToken; every call returns a
 * TryResult instead of a bare value, so the caller must check for failure before using the
 * provider or collection. It also reports an extended ready status and is disposable.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.Filter;
using Mobile.Domain.TryResult;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders
{
    public interface IStrategyProviderLoader : IReadyStatusProviderExtended, IDisposable
    {
        Task<TryResult<IStrategyProvider>> LoadAsync(long strategyProviderId, CancellationToken cancellationToken);
        /// <summary>
        /// Paged query: skip is how many filtered providers to pass over and limit is how many to
        /// return, so skip 20 and limit 10 ask for the 21st to 30th.
        /// </summary>
        Task<TryResult<IReadOnlyCollection<IStrategyProvider>>> LoadFilteredAsync(IStrategyProvidersFilterSettings filterSettings, int skip, int limit, CancellationToken cancellationToken);

        Task<TryResult<IReadOnlyCollection<IStrategyProvider>>> LoadFavoritesAsync(CancellationToken cancellationToken);

        Task<TryResult<IReadOnlyCollection<IStrategyProvider>>> LoadForSponsorAsync(CancellationToken cancellationToken);
    }
}
