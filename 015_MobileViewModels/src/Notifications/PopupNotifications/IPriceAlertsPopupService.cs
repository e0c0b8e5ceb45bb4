namespace Mobile.ViewModels.Notifications.PopupNotifications;

/// <summary>
/// Shows a popup for each triggered price alert that asks to be shown; it works from its creation on.
/// </summary>
public interface IPriceAlertsPopupService : IDisposable
{
}
