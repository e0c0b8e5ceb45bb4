using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.User;

namespace Mobile.Domain.Time;

/// <summary>
/// UserOrLocalNow is the only non-nullable clock here, because it falls back to machine time.
/// </summary>
public interface IUserTimeService : IUserTimeOffsetService, IReadyStatusProvider
{
    /// <summary>
    /// Current now time on the user local time
    /// </summary>
    DateTime? UserNow { get; }

    /// <summary>
    /// Current now time on the user local time if exists, otherwise on the machine local time
    /// </summary>
    DateTime UserOrLocalNow { get; }

    /// <summary>
    /// Current now time (UTC)
    /// </summary>
    DateTime? ServerUtcNow { get; }

    /// <summary>
    /// Nullable like ServerUtcNow; callers must handle a missing server time before converting.
    /// </summary>
    DateTimeWithTimeZone? GetServerNowInTimeZone(TimeZoneInfo timeZoneInfo);

    /// <summary>
    /// Converts time on the user local time to UTC
    /// </summary>
    (DateTime userTime1InUtc, DateTime userTime2InUtc) UserTimeToUtc(DateTime userTime1, DateTime userTime2);
}
