/*
 * Exposes the aggregated notification's current item as a wrapper view model.
 */
namespace Mobile.ViewModels.Notifications.Aggregation.NotificationsQueue
{
    public interface INotificationsQueueViewModel : IAggregatedNotificationViewModel
    {
        INotificationThreadSafeWrapperViewModel CurrentNotification { get; }
    }
}
