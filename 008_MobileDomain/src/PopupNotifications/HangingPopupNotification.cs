/*
 * A popup notification with a fixed caption, description and state and no dismiss interval. Show
 * and Close pass this instance to the popup notification service, Close using the immediate close.
 * Show, Close and OnShown assert that they run on the main thread.
 */
using System;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;

namespace Mobile.Domain.PopupNotifications
{
    public sealed class HangingPopupNotification : IHangingPopupNotification
    {
        private readonly IPopupNotificationService _popupNotificationService;

        public HangingPopupNotification(
            IPopupNotificationService popupNotificationService,
            PopupNotificationState state,
            string caption,
            string description)
        {
            _popupNotificationService = popupNotificationService;
            Caption = caption;
            Description = description;
            State = state;
        }

        public string Description { get; }

        public string Caption { get; }

        public PopupNotificationState State { get; }

        /// <summary>
        /// Set only by ShowWithLowestPriority and never reset, so it stays true for later calls on
        /// this instance.
        /// </summary>
        public bool LowestPriority { get; private set; }

        public void OnShown()
        {
             ThreadAssert.IsMain();
        }

        public void Show()
        {
            ThreadAssert.IsMain();
            
            _popupNotificationService.ShowNotification(this);
        }

        public void ShowWithLowestPriority()
        {
            // The flag is set before Show so that the service already sees it when it receives
            // this notification.
            LowestPriority = true;
            Show();
        }

        public TimeSpan? DismissInterval => null;

        public void Close()
        {
            ThreadAssert.IsMain();

            _popupNotificationService.CloseNotificationImmediately(this);
        }
    }
}
