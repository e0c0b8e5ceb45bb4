/*
 * Declares no members beyond IDisposable, so holders can only dispose it.
 */
namespace Mobile.ViewModels.Notifications.PopupNotifications;

public interface ITradePopupsSupervisor : IDisposable
{
}
