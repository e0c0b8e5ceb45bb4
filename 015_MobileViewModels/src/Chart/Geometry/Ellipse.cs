/*
 * Holds an axis-aligned ellipse as a pixel center plus the horizontal and vertical semi-axis
 * lengths that EllipseMath reads.
 */
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Geometry;

public struct Ellipse
{
    public Ellipse(PixelCoordinates center, double radiusX, double radiusY)
    {
        Center = center;
        RadiusX = radiusX;
        RadiusY = radiusY;
    }

    public PixelCoordinates Center { get; }

    public double RadiusX { get; }

    public double RadiusY { get; }
}
