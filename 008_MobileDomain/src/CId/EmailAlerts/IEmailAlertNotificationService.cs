/*
 * Receives the promise of an email alert update so its outcome can be handled.
 */
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;

namespace Mobile.Domain.CId.EmailAlerts;

public interface IEmailAlertNotificationService
{
	void OnUpdateEmailAlert(IPromise<ServerResult> updatePromise);
}
