using Core.Protobuf.CId.Messages;

namespace Core.Protobuf.CId.Client
{
    /// <summary>
    /// Client-side reading helpers for the notification lists of an account.
    /// </summary>
    public static class NotificationsListResExtensions
    {
        /// <summary>
        /// True when the response carries no notification, margin call or price alert (or is null).
        /// </summary>
        public static bool IsEmpty(this IProtoCHNotificationsListRes response)
        {
            return response == null
                   || (response.Notification.Count == 0 && response.MarginCall.Count == 0 && response.PriceAlert.Count == 0);
        }
    }
}
