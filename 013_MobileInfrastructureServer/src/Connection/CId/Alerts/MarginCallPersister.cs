/*
 * Writes one margin call to the persistence service as soon as the persister is created, and again
 * on each Updated event from that call, until disposed.
 */
using Core.Container;
using Mobile.Domain.CId.EmailAlerts;

namespace Mobile.Infrastructure.Server.Connection.CId.Alerts
{
	[Export(InstanceKind.MultiInstance, typeof(IMarginCallPersister))]
	public class MarginCallPersister : IMarginCallPersister
	{
		private readonly CIdMarginCall _marginCall;
		private readonly ICIdMarginCallPersistenceService _persistenceService;

		public MarginCallPersister(CIdMarginCall marginCall, ICIdMarginCallPersistenceService persistenceService)
		{
			_marginCall = marginCall;
			_persistenceService = persistenceService;
			
			// Persisting here stores the call even if it never changes afterwards.
			_persistenceService.PersistMarginCall(_marginCall);
			_marginCall.Updated += OnMarginCallUpdated;
		}

		private void OnMarginCallUpdated()
		{
			_persistenceService.PersistMarginCall(_marginCall);
		}

		public void Dispose()
		{
			_marginCall.Updated -= OnMarginCallUpdated;
		}
	}
}
