/*
 * Builds a send-email value source for each alert. Every source it builds shares the one
 * email-confirmation value source that was injected into the factory.
 */
using Core.Container;
using Mobile.Domain.CId;
using Mobile.Domain.CId.EmailAlerts;

namespace Mobile.Domain.EmailAlerts;

[Export(typeof(ISendEmailValueSourceFactory))]
public class SendEmailValueSourceFactory : ISendEmailValueSourceFactory
{
    private readonly IIsEmailConfirmedValueSource _isEmailConfirmedValueSource;

    public SendEmailValueSourceFactory(IIsEmailConfirmedValueSource isEmailConfirmedValueSource)
    {
        _isEmailConfirmedValueSource = isEmailConfirmedValueSource;
    }

    /// <summary>
    /// Each call builds a new source; nothing is cached per alert.
    /// </summary>
    public ISendEmailValueSource Create(ICIdEmailAlert alert) => new SendEmailValueSource(alert, _isEmailConfirmedValueSource);
}
