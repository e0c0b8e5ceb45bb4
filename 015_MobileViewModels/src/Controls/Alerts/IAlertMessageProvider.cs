/*
 * Pushes newly added alert messages to subscribers through MessageAdded.
 */
namespace Mobile.ViewModels.Controls.Alerts;

public interface IAlertMessageProvider
{
    event Action<IAlertMessage> MessageAdded; 
}
