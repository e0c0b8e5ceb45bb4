/*
 * Builds the INotificationViewModel that presents a given popup notification.
 */
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications.Factories
{
    public interface INotificationViewModelsFactory
    {
        INotificationViewModel Create(IPopupNotification notification);
    }
}
