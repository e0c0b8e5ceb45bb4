/*
 * Exposes nullable server-based times and the server's now in a given time zone, plus readiness
 * state.
 */
using System;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Time;

public interface ITimeService : IReadyStatusProvider
{
    DateTime? Future { get; }

    DateTime? ServerUtcNow { get; }

    DateTimeWithTimeZone? GetServerNowInTimeZone(TimeZoneInfo timeZoneInfo);
}
