/*
 * Builds, once at construction, the sorted list of UTC offsets offered for time zone selection. It
 * merges a fixed table with the base offsets of the system time zones and hands the same array to
 * every caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Time;

namespace Mobile.Domain.User;

[Export(typeof(ITimeZoneOffsetsProvider))]
public class TimeZoneOffsetsProvider : ITimeZoneOffsetsProvider
{
    /// <summary>
    /// Ascending and free of duplicates; it never changes after the constructor.
    /// </summary>
    private readonly TimeSpan[] _offsets;

    public TimeZoneOffsetsProvider(ITimeZoneService timeZoneService)
    {
        // BaseUtcOffset is the standard offset without daylight saving, so each zone contributes
        // the same value whatever the current date.
        IEnumerable<TimeSpan> systemTimeZoneOffsets = timeZoneService.GetSystemTimeZones().Select(info => info.BaseUtcOffset);

        // Every half hour from -12 to +13 plus +5:45, so these offsets are present even if the
        // system reports no zones.
        List<TimeSpan> baseOffsets = new()
        {
            TimeSpan.FromHours(-12),
            TimeSpan.FromHours(-11.5),
            TimeSpan.FromHours(-11),
            TimeSpan.FromHours(-10.5),
            TimeSpan.FromHours(-10),
            TimeSpan.FromHours(-9.5),
            TimeSpan.FromHours(-9),
            TimeSpan.FromHours(-8.5),
            TimeSpan.FromHours(-8),
            TimeSpan.FromHours(-7.5),
            TimeSpan.FromHours(-7),
            TimeSpan.FromHours(-6.5),
            TimeSpan.FromHours(-6),
            TimeSpan.FromHours(-5.5),
            TimeSpan.FromHours(-5),
            TimeSpan.FromHours(-4.5),
            TimeSpan.FromHours(-4),
            TimeSpan.FromHours(-3.5),
            TimeSpan.FromHours(-3),
            TimeSpan.FromHours(-2.5),
            TimeSpan.FromHours(-2),
            TimeSpan.FromHours(-1.5),
            TimeSpan.FromHours(-1),
            TimeSpan.FromHours(-0.5),
            TimeSpan.FromHours(0),
            TimeSpan.FromHours(0.5),
            TimeSpan.FromHours(1),
            TimeSpan.FromHours(1.5),
            TimeSpan.FromHours(2),
            TimeSpan.FromHours(2.5),
            TimeSpan.FromHours(3),
            TimeSpan.FromHours(3.5),
            TimeSpan.FromHours(4),
            TimeSpan.FromHours(4.5),
            TimeSpan.FromHours(5),
            TimeSpan.FromHours(5.5),
            TimeSpan.FromHours(5.75),
            TimeSpan.FromHours(6),
            TimeSpan.FromHours(6.5),
            TimeSpan.FromHours(7),
            TimeSpan.FromHours(7.5),
            TimeSpan.FromHours(8),
            TimeSpan.FromHours(8.5),
            TimeSpan.FromHours(9),
            TimeSpan.FromHours(9.5),
            TimeSpan.FromHours(10),
            TimeSpan.FromHours(10.5),
            TimeSpan.FromHours(11),
            TimeSpan.FromHours(11.5),
            TimeSpan.FromHours(12),
            TimeSpan.FromHours(12.5),
            TimeSpan.FromHours(13)
        };

        // Distinct drops system offsets already in the table, such as +5:45. An offset missing
        // from the table, such as +12:45, is kept, and OrderBy places it between +12:30 and +13.
        _offsets = baseOffsets
            .Concat(systemTimeZoneOffsets)
            .Distinct()
            .OrderBy(static span => span)
            .ToArray();
    }
    
    /// <summary>
    /// Returns the cached array itself rather than a copy.
    /// </summary>
    public IReadOnlyCollection<TimeSpan> GetOffsets()
    {
        return _offsets;
    }
}
