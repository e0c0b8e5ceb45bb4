/*
 * Contract for sharing a trader account with a named party and for revoking that access. Both
 * calls are cancellable, and readiness is reported through IReadyStatusProviderExtended.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using System.Security;

namespace Mobile.Infrastructure.Account;

public interface IAccountSharingService : IReadyStatusProviderExtended
{
	Task ShareAccount(ICIdTraderAccount account, string shareWith, IPublicCancellationToken cancellationToken);
	Task RevokeAccountAccess(ICIdTraderAccount account, IPublicCancellationToken cancellationToken);
}
