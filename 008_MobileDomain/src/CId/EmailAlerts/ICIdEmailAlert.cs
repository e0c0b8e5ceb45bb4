/*
 * Email alert with separate email and push switches, refreshable from another alert.
 */
using Mobile.Domain.Trading;

namespace Mobile.Domain.CId.EmailAlerts;

public interface ICIdEmailAlert : ICIdNotification, IHasUtcLastUpdateTime
{
    bool SendEmail { get; }

    bool SendPush { get; }

    void Update(ICIdEmailAlert newEmailAlert);
}
