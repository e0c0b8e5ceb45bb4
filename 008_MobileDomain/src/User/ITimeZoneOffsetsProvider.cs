/*
 * Supplies a read-only collection of time zone offsets as TimeSpan values.
 */
using System;
using System.Collections.Generic;

namespace Mobile.Domain.User
{
    public interface ITimeZoneOffsetsProvider
    {
        IReadOnlyCollection<TimeSpan> GetOffsets();
    }
}
