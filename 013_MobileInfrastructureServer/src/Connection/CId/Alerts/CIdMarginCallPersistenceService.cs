/*
 * Saves and reads back a margin level threshold per alert type in the injected memento's
 * dictionary. Saving overwrites any earlier value for the same type.
 */
using Core.Container;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.EmailAlerts;

namespace Mobile.Infrastructure.Server.Connection.CId.Alerts
{
	[Export(typeof(ICIdMarginCallPersistenceService))]
	public class CIdMarginCallPersistenceService : ICIdMarginCallPersistenceService
	{
		private readonly CIdMarginCallValuesMemento _memento;

		public CIdMarginCallPersistenceService(CIdMarginCallValuesMemento memento)
		{
			_memento = memento;
		}

		public void PersistMarginCall(CIdMarginCall marginCall)
		{
			_memento.MarginCallValues[marginCall.NotificationType] = marginCall.MarginLevelThreshold;
		}

		public decimal? TryGetValueByMarginCallType(EmailAlertType emailAlertType)
		{
			// A type that was never persisted yields null, not zero.
			return _memento.MarginCallValues.TryGetValue(emailAlertType, out var value) ? value : null;
		}
	}
}
