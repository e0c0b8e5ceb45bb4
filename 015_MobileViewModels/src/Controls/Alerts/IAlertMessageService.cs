/*
 * Entry point for showing an alert; the icon defaults to null when it is omitted.
 */
namespace Mobile.ViewModels.Controls.Alerts;

public interface IAlertMessageService
{
    void ShowAlert(string title, AlertMessageIcon? icon = null);
}
