/*
 * Email alert store that saves an alert's switches to the server, returning a promise of the
 * server result, and looks alerts up by type.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;

using CancellationToken = Core.Tools.Cancellation.IPublicCancellationToken;

namespace Mobile.Domain.CId.EmailAlerts;

using Application.Ready;

public interface ICIdEmailAlertRepository : ICIdAlertsRepository<ICIdEmailAlert>, IReadyStatusProviderExtended
{
	IPromise<ServerResult> UpdateAsync(ICIdEmailAlert alert, bool isEmailNotificationsEnabled, bool isPushNotificationsEnabled, CancellationToken cancellationToken);

	/// <summary>
	/// Returns false when no alert of that type is held.
	/// </summary>
	bool TryGetEmailAlert(EmailAlertType type, out ICIdEmailAlert alert);
}
