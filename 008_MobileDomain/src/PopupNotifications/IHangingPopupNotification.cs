/*
 * A popup notification that adds a Close call.
 */
namespace Mobile.Domain.PopupNotifications
{
    public interface IHangingPopupNotification : IPopupNotification
    {
        void Close();
    }
}
