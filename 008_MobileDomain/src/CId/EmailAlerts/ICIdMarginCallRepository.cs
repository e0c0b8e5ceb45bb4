/*
 * Margin call alert store whose update sends a new margin level for one alert and returns a
 * promise of the server result.
 */
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using CancellationToken = Core.Tools.Cancellation.IPublicCancellationToken;

namespace Mobile.Domain.CId.EmailAlerts;

using Application.Ready;

public interface ICIdMarginCallRepository : ICIdAlertsRepository<CIdMarginCall>, IReadyStatusProvider
{
	IPromise<ServerResult> UpdateNotification(CIdMarginCall domainObject, decimal marginLevel, CancellationToken cancellationToken);
}
