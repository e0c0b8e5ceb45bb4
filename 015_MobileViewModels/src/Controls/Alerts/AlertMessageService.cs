using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Controls.Alerts;

/// <summary>
/// Turns each ShowAlert call into an IAlertMessage and pushes it to the alert panels subscribed
/// through IAlertMessageProvider. Alerts raised with no subscriber are not kept.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAlertMessageService), typeof(IAlertMessageProvider))]
public sealed class AlertMessageService : IAlertMessageService, IAlertMessageProvider
{
    public event Action<IAlertMessage> MessageAdded;

    public void ShowAlert(string title, AlertMessageIcon? icon = null)
    {
        MessageAdded.Raise(new AlertMessage(title, icon));
    }
}
