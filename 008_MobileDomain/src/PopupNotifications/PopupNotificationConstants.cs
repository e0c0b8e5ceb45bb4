using System;
using Core.Tools.Extensions;

namespace Mobile.Domain.PopupNotifications
{
    public static class PopupNotificationConstants
    {
        /// <summary>
        /// Has a private setter so UI tests can lengthen it. Readers get the current value on each
        /// read.
        /// </summary>
        public static TimeSpan DefaultDismissInterval { get; private set; } = 4.Seconds();
        
        public static TimeSpan LongDismissalInterval { get; private set; } = 7.Seconds();

        /// <summary>
        /// This is global and never reverted: after the call every notification reading these
        /// intervals waits an hour.
        /// </summary>
        public static void RemoveAutoDismissIntervalsForUITests()
        {
            // Oftentimes UI tests fail because popup notifications are closed during test execution,
            // course they can only run one by one, UI tests are now slow anyway and we don't have much of them
            DefaultDismissInterval = 1.Hour();
            LongDismissalInterval = 1.Hour();
        }
    }
}
