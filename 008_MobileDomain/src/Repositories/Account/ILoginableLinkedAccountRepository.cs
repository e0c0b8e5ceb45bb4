/*
 * Extends the cached account view with readiness, a per-account update event and lookups of one
 * trader account by login. The lookups can be narrowed by plant, environment or broker name.
 */
using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Repositories.Account
{
    public interface ILoginableLinkedAccountRepository : IReadyStatusProviderExtended, ILoginableCachedAccountRepository
    {
        event Action<ICIdTraderAccount> AccountUpdated;
        /// <summary>
        /// Calls to this overload compile with a warning, so prefer an overload that also narrows
        /// by plant, environment or broker.
        /// </summary>
        [Obsolete("Has undefined behavior. Trader login is not unique in cross broker case")]
        ICIdTraderAccount FindTraderAccount(long traderLogin);
        ICIdTraderAccount FindTraderAccount(long traderLogin, string plantId);
        ICIdTraderAccount FindTraderAccount(long traderLogin, string environment, string plantId);

        /// <summary>
        /// The broker name comes first here, so a call with arguments (long, string) binds to the
        /// plant overload instead.
        /// </summary>
        ICIdTraderAccount FindTraderAccount(string brokerName, long traderLogin);
    }
}
