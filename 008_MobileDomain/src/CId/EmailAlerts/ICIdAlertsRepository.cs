/*
 * Disposable, covariant store of notifications that raises an event with each updated item.
 */
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.CId.EmailAlerts;

public interface ICIdAlertsRepository<out TDomain> : IDisposable
{
	IRepositoryItems<TDomain> Notifications { get; }

	event Action<TDomain> NotificationUpdated;
}
