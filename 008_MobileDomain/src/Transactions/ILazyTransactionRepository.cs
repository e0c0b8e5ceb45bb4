/*
 * Exposes transactions with loading and ready status, plus a LoadTransactionsIfNeeded call that
 * callers use to request loading.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Trade;

namespace Mobile.Domain.Transactions
{
    public interface ILazyTransactionRepository  : ILoadingStatusProvider, IReadyStatusProvider
    {
        IRepositoryItems<ITransaction> Transactions { get; }
        void LoadTransactionsIfNeeded();
    }
}
