/*
 * Supplies the server's current time as a nullable value and reports readiness.
 */
using System;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Time;

public interface IServerDateTimeRepository : IReadyStatusProvider
{
    DateTime? Now { get; }
}
