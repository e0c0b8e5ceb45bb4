/*
 * Reduces an array of PopupNotificationState values to a single state for the whole group.
 */
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications.Aggregation
{
    public interface IAggregatedNotificationStateCalculator
    {
        PopupNotificationState Calculate(PopupNotificationState[] states);
    }
}
