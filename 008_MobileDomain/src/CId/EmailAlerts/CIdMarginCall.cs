/*
 * Margin-call setting that adds a threshold to the time and type kept by CIdNotificationBase.
 */
using System;
using Mobile.Domain.CId.Account;
using Core.Tools.Extensions;

namespace Mobile.Domain.CId.EmailAlerts
{
    public class CIdMarginCall : CIdNotificationBase
    {
        public CIdMarginCall(decimal marginLevelThreshold,
                             DateTime utcLastUpdateTime,
                             EmailAlertType notificationType) : base(utcLastUpdateTime, notificationType)
        {
            MarginLevelThreshold = marginLevelThreshold;
        }

        public decimal MarginLevelThreshold { get; private set; }

        /// <summary>
        /// Takes both the threshold and the time from the other margin call, then raises Updated.
        /// </summary>
        public void Update(CIdMarginCall newMarginCall)
        {
            MarginLevelThreshold = newMarginCall.MarginLevelThreshold;
            UtcLastUpdateTime = newMarginCall.UtcLastUpdateTime;

            RaiseUpdated();
        }

        /// <summary>
        /// Changes only the threshold, and raises Updated without checking for a change.
        /// UtcLastUpdateTime stays as it was, so after this call it no longer reflects the latest
        /// change.
        /// </summary>
        public void Update(decimal marginLevel)
        {
            MarginLevelThreshold = marginLevel;

            RaiseUpdated();
        }
    }
}
