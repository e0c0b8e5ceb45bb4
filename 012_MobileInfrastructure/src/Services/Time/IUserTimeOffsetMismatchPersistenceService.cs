/*
 * Stores the user's answer to the time offset dialog: a do-not-show-again flag, plus the offset
 * and local time of the last decline, which RecordDecline writes together.
 */
using System;

namespace Mobile.Infrastructure.Services.Time
{
    public interface IUserTimeOffsetMismatchPersistenceService
    {
        bool IsDoNotShowAgainPressed { get; set; }
        DateTime LastDeclinedDateTime { get; }
        TimeSpan LastDetectedLocalTimeOffset { get; }

        void RecordDecline(TimeSpan currentLocalTimeOffset, DateTime localDateTime);
    }
}
