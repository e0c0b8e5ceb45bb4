/*
 * Holds the vector from one point to another as end minus start on each axis; from (1, 2) to (4,
 * 0) it is (3, -2).
 */
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Geometry;

public readonly struct DirectionVector
{
    public DirectionVector(PixelCoordinates startPoint, PixelCoordinates endPoint)
    {
        XProjection = endPoint.X - startPoint.X;
        YProjection = endPoint.Y - startPoint.Y;
    }

    public double XProjection { get; }

    public double YProjection { get; }
}
