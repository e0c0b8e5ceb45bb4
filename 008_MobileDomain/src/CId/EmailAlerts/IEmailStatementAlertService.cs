/*
 * Switches the email statement alert on or off, returning a promise of the server result.
 */
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;

namespace Mobile.Domain.CId.EmailAlerts;

using Application.Ready;

public interface IEmailStatementAlertService : IReadyStatusProvider
{
	IPromise<ServerResult> ModifyEmailStatementAlert(bool value);
}
