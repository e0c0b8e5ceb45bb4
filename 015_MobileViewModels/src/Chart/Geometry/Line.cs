/*
 * Builds the coefficients of the line A·x + B·y + C = 0 through two points; for (0, 0) and (1, 1)
 * that is A = -1, B = 1, C = 0.
 */
using Mobile.Domain.Drawings.Geometry;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Geometry;

public struct Line
{
    public Line(Segment segment) : this(segment.StartPoint, segment.EndPoint)
    {
    }

    public Line(PixelCoordinates startPoint, PixelCoordinates endPoint)
    {
        A = startPoint.Y - endPoint.Y;
        B = endPoint.X - startPoint.X;
        C = startPoint.X * endPoint.Y
            - startPoint.Y * endPoint.X;
    }

    public double A { get; }

    public double B { get; }

    public double C { get; }
}
