/*
 * Fetches the user's linked accounts as a cancellable task, optionally including sub-accounts.
 */
using Core.Tools.Cancellation;

namespace Mobile.Domain.CId.Linking;

using Application.Ready;

public interface ICIdAccountLinkingService : IReadyStatusProvider
{
	Task<CIdGetLinkedAccountsResult> GetListAsync(bool returnSubAccounts, IPublicCancellationToken publicCancellationToken);
}
