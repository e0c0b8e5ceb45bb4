/*
 * Fetches the account settings URL as a cancellable task.
 */
using Core.Tools.Cancellation;

namespace Mobile.Domain.CId.Configurations;

public interface ICIdTeldalioUrlService
{
	Task<GetUrlActionResult> GetAccountSettingsUrl(IPublicCancellationToken token);
}
