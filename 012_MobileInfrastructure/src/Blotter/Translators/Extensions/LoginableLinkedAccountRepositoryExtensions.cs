/*
 * Adds a lookup that waits for the linked-account repository to become ready before searching it
 * for a trader account by login.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories.Account;

namespace Mobile.Infrastructure.Blotter.Translators.Extensions;

internal static class LoginableLinkedAccountRepositoryExtensions
{
    /// <summary>
    /// Every translator in this document that needs a trader account goes through this method.
    /// </summary>
    [Obsolete("Has undefined behavior. Trader login is not unique in cross broker case")]
    internal static async Task<ICIdTraderAccount> GetTraderAccountAsync(this ILoginableLinkedAccountRepository cloudCredentialsRepository, long traderLogin, IPublicCancellationToken cancellationToken)
    {
        await cloudCredentialsRepository.ReadyAsync(cancellationToken);
        return cloudCredentialsRepository.FindTraderAccount(traderLogin);
    }
}
