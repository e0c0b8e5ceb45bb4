/*
 * Fetches identity-service page URLs as cancellable tasks, each yielding a GetUrlActionResult.
 * They cover credential, identity and session management, live and demo deposits and withdrawals,
 * and notifications.
 */
using Core.Tools.Cancellation;

namespace Mobile.Domain.CId.Configurations;

public interface ICIdUrlService
{
	Task<GetUrlActionResult> GetManageCredentialsUrl(IPublicCancellationToken token);

	Task<GetUrlActionResult> GetManageCtidUrl(IPublicCancellationToken token);

	Task<GetUrlActionResult> GetManageSessionUrl(IPublicCancellationToken token);

	Task<GetUrlActionResult> GetLiveDepositUrl(IPublicCancellationToken token);

	Task<GetUrlActionResult> GetLiveWithdrawalUrl(IPublicCancellationToken token);

	Task<GetUrlActionResult> GetDemoDepositUrl(IPublicCancellationToken token);

	Task<GetUrlActionResult> GetDemoWithdrawalUrl(IPublicCancellationToken token);

	Task<GetUrlActionResult> GetNotificationsUrl(IPublicCancellationToken token);
}
