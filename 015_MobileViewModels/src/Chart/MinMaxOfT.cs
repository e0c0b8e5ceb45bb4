/*
 * Pairs a minimum and maximum of a value type with value equality: two pairs are equal when both
 * bounds match under the default comparer for T, and the hash combines both bounds.
 */
using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.Chart;

public readonly struct MinMax<T> : IEquatable<MinMax<T>>
    where T : struct
{
    public T Min { get; }
    public T Max { get; }

    public MinMax(T min, T max)
    {
        Min = min;
        Max = max;
    }

    public bool Equals(MinMax<T> other) => EqualityComparer<T>.Default.Equals(Min, other.Min) && EqualityComparer<T>.Default.Equals(Max, other.Max);

    public override bool Equals(object obj) => obj is MinMax<T> other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(Min, Max);
}
