/*
 * Produces OAuth page URLs as cancellable tasks, covering account creation, credential management,
 * account deletion, and demo or live deposits and withdrawals.
 */
using Core.Tools.Cancellation;

namespace Mobile.Domain.CId.Configurations;

using Application.Ready;

public interface ICIdOAuthUrlService : IReadyStatusProvider
{
	Task<GetOAuthUrlActionResult> GetOAuthCreateLiveAccountUrl(IPublicCancellationToken token);

	Task<GetOAuthUrlActionResult> GetOAuthCreateDemoAccountUrl(IPublicCancellationToken token);

	Task<GetOAuthUrlActionResult> GetOAuthManageCredentialsUrl(IPublicCancellationToken token);

	Task<GetOAuthUrlActionResult> GetOAuthDeleteAccountUrl(IPublicCancellationToken token);

	Task<GetOAuthUrlActionResult> GetOAuthDemoDepositUrl(IPublicCancellationToken token);

	Task<GetOAuthUrlActionResult> GetOAuthLiveDepositUrl(IPublicCancellationToken token);

	Task<GetOAuthUrlActionResult> GetOAuthDemoWithdrawalUrl(IPublicCancellationToken token);

	Task<GetOAuthUrlActionResult> GetOAuthLiveWithdrawalUrl(IPublicCancellationToken token);

	/// <summary>
	/// General form that takes any base URL, plus a withPrompt flag that the fixed-page methods
	/// above do not expose.
	/// </summary>
	Task<GetOAuthUrlActionResult> GetOAuthUrl(string baseUrl, bool withPrompt, IPublicCancellationToken token);
}
