using System;
using Core.Tools.Time;

namespace Mobile.Infrastructure.Server.ChartSource;

/// <summary>
/// Server timestamps in chart data are milliseconds since 1970-01-01 UTC.
/// </summary>
public static class MillisecondsTimestampExtensions
{
    public static DateTime ToDateTimeFromMilliseconds(this long millisecondsFrom1970) =>
        UnixTimeFormatHelper.GetDateTimeFromMilliseconds(millisecondsFrom1970);
}
