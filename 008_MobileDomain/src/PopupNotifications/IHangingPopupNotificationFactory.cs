/*
 * Creates closable success, error and information popup notifications, each from a caption and a
 * description.
 */
namespace Mobile.Domain.PopupNotifications
{
    public interface IHangingPopupNotificationFactory
    {
        IHangingPopupNotification CreateSuccess(string caption, string description);

        IHangingPopupNotification CreateError(string caption, string description);

        IHangingPopupNotification CreateInformation(string caption, string description);
    }
}
