/*
 * Immutable, serializable sort and lookup key that pairs a DateTime with an integer offset.
 * Equality, hashing and ordering all use both parts, DateTime first and Offset only as a
 * tie-breaker, while subtraction uses the DateTime alone.
 */
using System;
using Mobile.Domain.Extensions;

namespace Mobile.Domain.TrendBars;

[Serializable]
public readonly struct DateTimeKey : IComparable<DateTimeKey>, IEquatable<DateTimeKey>
{
    public static DateTimeKey MinValue = DateTime.MinValue.ToDateTimeWithZeroOffset();
    public static DateTimeKey MaxValue = DateTime.MaxValue.ToDateTimeWithZeroOffset();
    
    public DateTime DateTime { get; }
    public int Offset { get; }

    public override bool Equals(object obj)
    {
        return obj is DateTimeKey key && Equals(key);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(DateTime, Offset);
    }

    public DateTimeKey(DateTime dateTime, int offset)
    {
        DateTime = dateTime;
        Offset = offset;
    }
    
    public bool Equals(DateTimeKey other)
    {
        // DateTime.Equals compares ticks only, so two keys whose DateTimes differ only in Kind but
        // share ticks and Offset are equal.
        return DateTime.Equals(other.DateTime) && Offset == other.Offset;
    }

    public static bool operator ==(DateTimeKey first, DateTimeKey second)
    {
        return first.Equals(second);
    }

    public static bool operator !=(DateTimeKey first, DateTimeKey second)
    {
        return !(first == second);
    }

    /// <summary>
    /// Orders by DateTime, then by Offset: (10:00, 0) sorts before (10:00, 1), and (09:00, 5) sorts
    /// before both.
    /// </summary>
    public int CompareTo(DateTimeKey other)
    {
        int result = DateTime.CompareTo(other.DateTime);
        if (result == 0)
        {
            result = Offset.CompareTo(other.Offset);
        }

        return result;
    }

    public static bool operator >=(in DateTimeKey first, in DateTimeKey second)
    {
        return first.CompareTo(second) >= 0;
    }

    public static bool operator <=(in DateTimeKey first, in DateTimeKey second)
    {
        return first.CompareTo(second) <= 0;
    }

    /// <summary>
    /// Ignores Offset: (10:00, 0) minus (10:00, 1) is TimeSpan.Zero even though the two keys are
    /// unequal.
    /// </summary>
    public static TimeSpan operator -(in DateTimeKey first, in DateTimeKey second)
    {
        return first.DateTime - second.DateTime;
    }

    public static bool operator <(in DateTimeKey first, in DateTimeKey second)
    {
        return first.CompareTo(second) < 0;
    }

    public static bool operator >(in DateTimeKey first, in DateTimeKey second)
    {
        return first.CompareTo(second) > 0;
    }

    public override string ToString()
    {
        return $"{DateTime} [{Offset}]";
    }
}
