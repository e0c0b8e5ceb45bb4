/*
 * Stores margin calls and returns a nullable stored value looked up by email alert type.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.EmailAlerts;

namespace Mobile.Infrastructure.Server.Connection.CId.Alerts
{
	public interface ICIdMarginCallPersistenceService
	{
		void PersistMarginCall(CIdMarginCall marginCall);

		decimal? TryGetValueByMarginCallType(EmailAlertType emailAlertType);
	}
}
