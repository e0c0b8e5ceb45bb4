/*
 * Creates the email value source for a given email alert.
 */
using Mobile.Domain.CId.EmailAlerts;

namespace Mobile.Domain.EmailAlerts;

public interface ISendEmailValueSourceFactory
{
    ISendEmailValueSource Create(ICIdEmailAlert alert);
}
