/*
 * Holds the user's time offset as a read-write TimeSpan.
 */
using System;

namespace Mobile.Infrastructure.Services.Time
{
    public interface IUserTimeOffsetPersistenceService
    {
        TimeSpan UserTimeOffset { get; set; }
    }
}
