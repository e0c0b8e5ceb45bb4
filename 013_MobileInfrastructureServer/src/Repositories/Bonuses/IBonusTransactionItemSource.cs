/*
 * Loads bonus transactions as a cancellable promise of an array, can clear cached data for the
 * current account, and reports ready status.
 */
using Mobile.Domain.Bonuses;
using Mobile.Domain.Promises;
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Server.Repositories.Bonuses;

public interface IBonusTransactionItemSource : IReadyStatusProvider
{
    void ClearCacheForCurrentAccount();
    Promise<ValuePromiseResult<IBonusTransaction[]>> LoadAsync(CancellationToken cancellationToken);
}
