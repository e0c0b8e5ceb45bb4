/*
 * Holds an immutable snapshot of the chart's horizontal mapping: the first visible bar coordinate,
 * the end index, the zoom parameters and the last index that has data. The constructor must run on
 * the UI thread, and equality compares all four values, so two snapshots built from the same state
 * count as equal.
 */
using System;
using Core.Tools.Threading.Asserts;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.ViewModels.Chart;

public sealed class DateTimeTransformation : IDateTimeTransformation
{
    public DateTimeTransformation(ChartXCoordinate xCoordinate, int endIndex, IZoomParameters zoomParameters, int endOfAvailableDataIndex)
    {
        ThreadAssert.IsUI();

        XCoordinate = xCoordinate;
        EndIndex = endIndex;
        ZoomParameters = zoomParameters;
        EndOfAvailableDataIndex = endOfAvailableDataIndex;
    }

    public int EndIndex { get; }

    public ChartXCoordinate XCoordinate { get; }

    public IZoomParameters ZoomParameters { get; }

    public int EndOfAvailableDataIndex { get; }

    private bool Equals(DateTimeTransformation other)
    {
        return
            EndIndex == other.EndIndex &&
            XCoordinate.Equals(other.XCoordinate) &&
            ZoomParameters.Equals(other.ZoomParameters) &&
            EndOfAvailableDataIndex == other.EndOfAvailableDataIndex;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Null or an object of another type yields false; only a DateTimeTransformation reaches
        // the member-wise comparison.
        return obj is DateTimeTransformation dtt && Equals(dtt);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(EndIndex, XCoordinate, ZoomParameters, EndOfAvailableDataIndex);
    }
}
