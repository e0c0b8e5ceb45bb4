/*
 * Locates a horizontal chart position as a bar index plus a pixel offset from that bar's left
 * edge, compared by value.
 */
using Core.Tools;

namespace Mobile.ViewModels.Chart;

public readonly struct ChartXCoordinate
{
    public int Index { get; }


    public double OffsetPixels { get; }


    public ChartXCoordinate(int index, double offsetPixels)
    {
        Index = index;
        OffsetPixels = offsetPixels;
    }


    /// <summary>
    /// The left edge of the bar at index (no pixel offset).
    /// </summary>
    public ChartXCoordinate(int index) : this(index, 0d)
    {
    }


    /// <summary>
    /// double.Equals treats two NaN offsets as equal, unlike ==, so such coordinates still match.
    /// </summary>
    public bool Equals(ChartXCoordinate other)
    {
        return Index == other.Index && OffsetPixels.Equals(other.OffsetPixels);
    }


    public override bool Equals(object? obj)
    {
        return obj is ChartXCoordinate other && Equals(other);
    }


    public override int GetHashCode()
    {
        return HashCode.Combine(Index, OffsetPixels);
    }
}
