/*
 * Creates single-state popup notifications for success, error or information. Two further
 * information variants are named for a custom dismiss interval and for manual dismissal.
 */
using System;

namespace Mobile.Domain.PopupNotifications
{
    public interface ISingleStatePopupNotificationFactory
    {
        ISingleStatePopupNotification CreateSuccess(string caption, string description);
        ISingleStatePopupNotification CreateError(string caption, string description);
        ISingleStatePopupNotification CreateInformation(string caption, string description);
        /// <summary>
        /// When omitted, dismissalInterval defaults to null.
        /// </summary>
        ISingleStatePopupNotification CreateInformationWithInterval(
            string caption,
            string description,
            TimeSpan? dismissalInterval = null);
        ISingleStatePopupNotification CreateInformationWhichStaysUntilDismissedManually(string caption, string description);
    }
}
