using Core.Tools.Threading;
using Mobile.Domain.CId;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.EmailAlerts;

/// <summary>
/// Whether an alert sends emails: its own flag, and only while the user's email is confirmed,
/// since no email can be sent to an unconfirmed address. Recalculated when the alert is updated or
/// the confirmation changes.
/// </summary>
public class SendEmailValueSource : ValueSourcePerDependency<bool>, ISendEmailValueSource
{
    private readonly ICIdEmailAlert _alert;
    private readonly IIsEmailConfirmedValueSource _isEmailConfirmedValueSource;

    public SendEmailValueSource(ICIdEmailAlert alert, IIsEmailConfirmedValueSource isEmailConfirmedValueSource)
        : base(ThreadKind.Main)
    {
        _alert = alert;
        _isEmailConfirmedValueSource = isEmailConfirmedValueSource;
        _alert.Updated += Invalidate;
        _isEmailConfirmedValueSource.Invalidated += Invalidate;
    }

    protected override bool CalculateValue() => _alert.SendEmail && _isEmailConfirmedValueSource.Value;

    public override void Dispose()
    {
        _alert.Updated -= Invalidate;
        _isEmailConfirmedValueSource.Invalidated -= Invalidate;
        base.Dispose();
    }
}
