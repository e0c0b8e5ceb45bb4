/*
 * Relays popup notification requests to subscribers through the Added, BroughtIntoView and Removed
 * events. Showing, bringing into view and immediate closing only raise the matching event. Delayed
 * closing schedules a one-shot main-thread timer that raises Removed after the notification's own
 * dismiss interval, or the default when it has none. Pending timers are kept in a set so that
 * Dispose can release any that have not fired yet.
 */
using System.Collections.Generic;

using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Timers;
using Core.Tools.Timers.PowerConsumingTimer;

using Mobile.Domain.PopupNotifications;
using Mobile.ViewModels.Notifications;

namespace Mobile.Infrastructure.Notifications
{
    [Export(typeof(IPopupNotificationService), typeof(IMobileNotificationAggregator))]
    public sealed class PopupNotificationService : IPopupNotificationService, IMobileNotificationAggregator
    {
        private readonly IPowerConsumingMainThreadTimerFactory _timerFactory;

        /// <summary>
        /// Holds each delayed-close timer from Start until its tick, keeping it referenced while
        /// pending and reachable by Dispose.
        /// </summary>
        private readonly HashSet<IPowerConsumingMainThreadTimer> _activeTimers =
            new HashSet<IPowerConsumingMainThreadTimer>();

        public PopupNotificationService(IPowerConsumingMainThreadTimerFactory timerFactory)
        {
            _timerFactory = timerFactory;
        }

        public event System.Action<IPopupNotification> Added;
        public event System.Action<IPopupNotification> BroughtIntoView;
        public event System.Action<IPopupNotification> Removed;

        public void ShowNotification(IPopupNotification notification)
        {
            Added.Raise(notification);
        }

        public void CloseNotificationWithDelay(IPopupNotification notification)
        {
            // Every call creates its own timer, so closing the same notification twice with a
            // delay raises Removed twice.
            IPowerConsumingMainThreadTimer timer = _timerFactory.Create(ScheduleMode.OneShot);
            timer.Interval = notification.DismissInterval ?? PopupNotificationConstants.DefaultDismissInterval;
            // The tick removes its own timer from the set and disposes it, so the set only ever
            // contains timers that have not fired.
            timer.Tick += () =>
            {
                Removed.Raise(notification);
                _activeTimers.Remove(timer);
                timer.Dispose();
            };
            _activeTimers.Add(timer);
            timer.Start();
        }

        public void BringNotificationIntoViewNotification(IPopupNotification notification)
        {
            BroughtIntoView.Raise(notification);
        }

        public void CloseNotificationImmediately(IPopupNotification notification)
        {
            Removed.Raise(notification);
        }

        public void Dispose()
        {
            _activeTimers.DisposeAll();
        }
    }
}
