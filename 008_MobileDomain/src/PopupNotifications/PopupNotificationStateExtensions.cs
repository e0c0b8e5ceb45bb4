/*
 * Treats every state other than the enum's default value as final.
 */
namespace Mobile.Domain.PopupNotifications
{
    public static class PopupNotificationStateExtensions
    {
        public static bool IsFinalState(this PopupNotificationState state)
        {
            return state != default(PopupNotificationState);
        }
    }
}
