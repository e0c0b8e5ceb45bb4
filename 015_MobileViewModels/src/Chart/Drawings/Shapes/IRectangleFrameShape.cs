/*
 * Describes a rectangle frame set by pixel points A and C, with line and fill styling and a
 * selection state. It exposes its center, bounds and moving kind, and answers whether a tap hits
 * it.
 */
using Mobile.ViewModels.Chart.Panels.Drawings.Rectangle;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes
{
    public interface IRectangleFrameShape : IBoundingBoxFrameShape
    {
        PixelCoordinates APixelCoordinates { get; set; }
        PixelCoordinates CPixelCoordinates { get; set; }
        ShapeMovingInteractionKind MovingInteractionKind { get; }
        PixelCoordinates CenterPixelCoordinates { get; }
        Geometry.Bounds Boundary { get; }
        bool IsSelected { get; set; }
        LineParameters LineParameters { get; set; }
        FillParameters FillParameters { get; set; }
        bool IsTapped(PixelCoordinates pixelCoordinates);
    }
}
