using System;

namespace Mobile.Domain.Time;

/// <summary>
/// It's a concept when PC client time is converted to Server time - it is called 'LocalUtcTime' as a shortcut
/// </summary>
public interface ILocalTimeService
{
    /// <summary>
    /// UTC time on client PC
    /// </summary>
    DateTime LocalUtcNow { get; }

    /// <summary>
    /// Same clock as LocalUtcNow but in the machine's local zone rather than UTC.
    /// </summary>
    DateTime LocalNow { get; }

    /// <summary>
    /// Difference between PC time and Server Time
    /// </summary>
    TimeSpan TimeOffset { get; }
}
