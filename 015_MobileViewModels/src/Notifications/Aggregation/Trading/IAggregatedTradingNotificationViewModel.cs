/*
 * Summarizes aggregated trading notifications as a first item, a multiple-items flag, and
 * succeeded-order and error counts. Each count has a matching Has flag.
 */
namespace Mobile.ViewModels.Notifications.Aggregation.Trading
{
    public interface IAggregatedTradingNotificationViewModel : IAggregatedNotificationViewModel
    {
        INotificationThreadSafeWrapperViewModel FirstNotification { get; }
        bool HasMultipleNotifications { get; }
        bool HasSucceededOrders { get; }
        int SucceededOrdersCount { get; }
        bool HasErrors { get; }
        int ErrorsCount { get; }
    }
}
