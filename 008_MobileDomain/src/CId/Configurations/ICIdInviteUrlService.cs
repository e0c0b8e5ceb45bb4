/*
 * Fetches invite settings, partner and invited-traders URLs as tasks; each parameter named none is
 * still a cancellation token.
 */
using Core.Tools.Cancellation;

namespace Mobile.Domain.CId.Configurations;

using Application.Ready;

public interface ICIdInviteUrlService : IReadyStatusProvider
{
	Task<GetUrlActionResult> GetInviteSettingsUrl(IPublicCancellationToken none);

	Task<GetUrlActionResult> GetInvitePartnerUrl(IPublicCancellationToken none);

	Task<GetUrlActionResult> GetInvitedTradersUrl(IPublicCancellationToken none);
}
