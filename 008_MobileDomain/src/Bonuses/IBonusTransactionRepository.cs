/*
 * Exposes bonus transactions as repository items together with loading and base ready status.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Bonuses
{
    public interface IBonusTransactionRepository : ILoadingStatusProvider, IReadyStatusProviderBase
    {
        IRepositoryItems<IBonusTransaction> Items { get; }
    }
}
