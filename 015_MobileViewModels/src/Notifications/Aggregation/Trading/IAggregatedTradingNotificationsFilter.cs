/*
 * Decides for each popup notification whether it may join an aggregated trading notification.
 */
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Notifications.Aggregation.Trading
{
    public interface IAggregatedTradingNotificationsFilter
    {
        bool CanAggregate(IPopupNotification notification);
    }
}
