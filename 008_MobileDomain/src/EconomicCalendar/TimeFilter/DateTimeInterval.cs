/*
 * Value type for a time span whose ends are both included. It tests whether a moment or a whole
 * interval lies inside it, tests for overlap, and compares by value.
 */
using System;

namespace Mobile.Domain.EconomicCalendar.TimeFilter;

/// <summary>
/// A closed interval of time, both ends included.
/// </summary>
public readonly struct DateTimeInterval : IEquatable<DateTimeInterval>
{
    public DateTimeInterval(DateTime from, DateTime to)
    {
        From = from;
        To = to;
    }

    public DateTime From { get; }

    public DateTime To { get; }

    public bool Contains(DateTime dateTime) => dateTime >= From && dateTime <= To;

    public bool Contains(DateTimeInterval interval) => interval.From >= From && interval.To <= To;

    /// <summary>
    /// Touching ends count as overlap. For [1,5] and [5,9], the check 5 &lt;= 5 and 9 &gt;= 1
    /// holds, so they intersect.
    /// </summary>
    public bool HasIntersectionWith(DateTimeInterval interval) => interval.From <= To && interval.To >= From;

    /// <summary>
    /// DateTime equality compares ticks only, so two ends with different Kind but equal ticks are
    /// equal.
    /// </summary>
    public bool Equals(DateTimeInterval other) => From == other.From && To == other.To;

    public override bool Equals(object obj) => obj is DateTimeInterval other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(From, To);

    /// <summary>
    /// Both ends use the round-trip "O" format.
    /// </summary>
    public override string ToString() => $"{From:O} - {To:O}";
}
