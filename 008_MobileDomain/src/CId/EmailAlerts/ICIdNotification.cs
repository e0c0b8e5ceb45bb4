/*
 * Base for alert items: a type, a last update time and a change event.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Trading;

namespace Mobile.Domain.CId.EmailAlerts; 

public interface ICIdNotification : IHasUtcLastUpdateTime
{
    EmailAlertType NotificationType { get; }

    event Action Updated;
}
