/*
 * Holds a lower and an upper value, with their span and value equality.
 */
using Core.Tools;

namespace Mobile.ViewModels.Chart;

public readonly struct MinMax : IEquatable<MinMax>
{
    public double Min { get; }

    public double Max { get; }


    /// <summary>
    /// For example, Min 2 and Max 5 give 3; the constructor does not check order, so a Min above
    /// Max gives a negative Delta.
    /// </summary>
    public double Delta => Max - Min;


    public MinMax(double min, double max)
    {
        Min = min;
        Max = max;
    }


    public bool Equals(MinMax other)
    {
        return Min.Equals(other.Min) && Max.Equals(other.Max);
    }


    public override bool Equals(object? obj)
    {
        return obj is MinMax other && Equals(other);
    }


    public override int GetHashCode()
    {
        return HashCode.Combine(Min, Max);
    }
}
