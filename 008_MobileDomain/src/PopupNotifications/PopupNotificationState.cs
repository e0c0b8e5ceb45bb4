/*
 * Five states valued 0 to 4. Info, Normal, Warning and PriorityAlert are aliases for Information,
 * InProgress, Partial and Error.
 */
namespace Mobile.Domain.PopupNotifications
{
    public enum PopupNotificationState
    {
        InProgress,
        Success,
        Error,
        Partial,
        Information,
        Info = Information,
        Normal = InProgress,
        Warning = Partial,
        PriorityAlert = Error,
    }
}
