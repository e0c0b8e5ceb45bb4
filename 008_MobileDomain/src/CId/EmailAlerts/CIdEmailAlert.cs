/*
 * Email-alert setting that records whether to send an email and a push notification, on top of the
 * time and type kept by CIdNotificationBase.
 */
using System;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Trading;

namespace Mobile.Domain.CId.EmailAlerts
{
    public class CIdEmailAlert : CIdNotificationBase, ICIdEmailAlert
    {
        public CIdEmailAlert(DateTime utcLastUpdateTime,
                             EmailAlertType notificationType,
                             bool sendEmail,
                             bool sendPush) : base(utcLastUpdateTime, notificationType)
        {
            SendEmail = sendEmail;
            SendPush = sendPush;
        }

        public bool SendEmail { get; private set; }

        public bool SendPush { get; private set; }

        /// <summary>
        /// Copies the time and both flags from the new alert, and raises Updated even when nothing
        /// differs. NotificationType has no setter, so the alert keeps its original type whatever
        /// the new alert's type is.
        /// </summary>
        public void Update(ICIdEmailAlert newEmailAlert)
        {
            UtcLastUpdateTime = newEmailAlert.UtcLastUpdateTime;
            SendEmail = newEmailAlert.SendEmail;
            SendPush = newEmailAlert.SendPush;

            RaiseUpdated();
        }
    }
}
