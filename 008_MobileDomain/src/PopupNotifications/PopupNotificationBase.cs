using System;
using Core.Tools.Threading.Asserts;

namespace Mobile.Domain.PopupNotifications
{
    /// <summary>
    /// Base for notifications that close themselves through the service. Every call must come from
    /// the main thread, as the asserts check.
    /// </summary>
    public abstract class PopupNotificationBase : IPopupNotification
    {
        private readonly IPopupNotificationService _popupNotificationService;

        protected PopupNotificationBase(IPopupNotificationService popupNotificationService)
        {
            _popupNotificationService = popupNotificationService;
        }

        public PopupNotificationState State { get; protected set; }

        public bool LowestPriority { get; private set; }

        public virtual void OnShown()
        {
            ThreadAssert.IsMain();
        }

        public void Show()
        {
            ThreadAssert.IsMain();

            // Notifications that are already in the final state can notify about their state via popup notification service.
            _popupNotificationService.ShowNotification(this);

            // Popup notification service will forget about the notifications in the final state,
            // so we must not subscribe for any changes
            if (State.IsFinalState())
            {
                // Non-forced, so a notification that is already final goes through the service's
                // delayed close.
                InvokeClosed();
            }
        }

        public void ShowWithLowestPriority()
        {
            // Set before Show so the service reads it while showing. It is never cleared
            // afterwards.
            LowestPriority = true;
            Show();
        }

        public abstract string Caption { get; }

        public abstract string Description { get; }

        public virtual TimeSpan? DismissInterval => null;

        /// <summary>
        /// With force the service closes at once. Otherwise the service applies its delayed close.
        /// </summary>
        protected void InvokeClosed(bool force = false)
        {
            ThreadAssert.IsMain();

            if (force)
            {
                _popupNotificationService.CloseNotificationImmediately(this);
            }
            else
            {
                _popupNotificationService.CloseNotificationWithDelay(this);
            }
        }

        protected void InvokeBringIntoView()
        {
            ThreadAssert.IsMain();

            _popupNotificationService.BringNotificationIntoViewNotification(this);
        }
    }
}
