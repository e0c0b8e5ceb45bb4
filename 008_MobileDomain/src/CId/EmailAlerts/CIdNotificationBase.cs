/*
 * Shared base for notification settings: holds the last update time, a type fixed at construction
 * and the Updated event. C# lets only the declaring class invoke a field-like event, so derived
 * classes signal changes through RaiseUpdated.
 */
using System;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Trading;
using Core.Tools.Extensions;

namespace Mobile.Domain.CId.EmailAlerts
{
    public class CIdNotificationBase : ICIdNotification
    {
        public event Action Updated;

        public DateTime UtcLastUpdateTime { get; protected set; }

        public EmailAlertType NotificationType { get; }

        /// <summary>
        /// Protected, so instances are created only through derived classes.
        /// </summary>
        protected CIdNotificationBase(DateTime utcLastUpdateTime,
                                      EmailAlertType notificationType)
        {
            UtcLastUpdateTime = utcLastUpdateTime;
            NotificationType = notificationType;
        }

        protected void RaiseUpdated()
        {
            Updated.Raise();
        }
    }
}
