/*
 * Exposes a span's start and end, each both as a DateTime and as a long timestamp.
 */
using System;

namespace Mobile.Domain.Time;

public interface IPeriod
{
    DateTime FromDate { get; }

    long FromTimestamp { get; }

    DateTime ToDate { get; }

    long ToTimestamp { get; }
}
