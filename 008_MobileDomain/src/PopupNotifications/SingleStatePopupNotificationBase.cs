/*
 * Base for notifications whose state is fixed at construction. Once a notification is shown,
 * OnShown asks the service to close it using the delayed close, because InvokeClosed is called
 * without force.
 */
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;

namespace Mobile.Domain.PopupNotifications
{
    public abstract class SingleStatePopupNotificationBase : PopupNotificationBase, ISingleStatePopupNotification
    {
        protected SingleStatePopupNotificationBase(IPopupNotificationService popupNotificationService, PopupNotificationState state)
            : base(popupNotificationService)
        {
            State = state;
        } 

        public override void OnShown()
        {
            base.OnShown();
            InvokeClosed();
        }
    }
}
