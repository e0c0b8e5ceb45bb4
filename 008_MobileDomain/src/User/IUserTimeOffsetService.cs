/*
 * Holds the user's settable time offset and converts times between UTC and user time, including
 * from a DateTimeWithTimeZone. Two change channels are declared, an IEvent of listeners and a
 * plain TimeOffsetChanged event, and subscribers may use either.
 */
using System;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Time;

namespace Mobile.Domain.User
{
    public interface IUserTimeOffsetService
    {
        TimeSpan UserTimeOffset { get; set; }
        IEvent<IUserTimeOffsetChangedEventListener> UserTimeOffsetChangedEvent { get; }
        event Action TimeOffsetChanged;
        DateTime UserTimeToUtc(DateTime userTime);
        DateTime UtcToUserTime(DateTime utcTime);
        DateTime ConvertToUserTime(DateTimeWithTimeZone dateTimeWithTimeZone);
    }
}
