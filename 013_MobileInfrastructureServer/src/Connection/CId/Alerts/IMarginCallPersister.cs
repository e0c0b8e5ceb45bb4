/*
 * Declares nothing beyond IDisposable; implementers are released through Dispose.
 */
using Mobile.Domain.CId.EmailAlerts;

namespace Mobile.Infrastructure.Server.Connection.CId.Alerts
{
	public interface IMarginCallPersister : IDisposable
	{
	}
}
