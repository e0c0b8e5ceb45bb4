/*
 * Provides a minimal read-only view: one collection of trader accounts with no events or mutators
 * of its own.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Repositories.Account
{
    public interface ILoginableCachedAccountRepository
    {
        IRepositoryItems<ICIdTraderAccount> Accounts { get; }
    }
}
