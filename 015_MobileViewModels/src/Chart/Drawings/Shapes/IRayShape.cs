/*
 * Declares what a ray shape offers to drawing code: settable start pixel, direction, line styling
 * and selection, read-only center, bounds and moving kind, and a tap hit test.
 */
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Extensions;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public interface IRayShape : IShape
{
    PixelCoordinates StartPixelCoordinates { get; set; }
    DirectionVector Direction { get; set; }
    LineParameters LineParameters { get; set; }
    ShapeMovingInteractionKind MovingInteractionKind { get; }
    PixelCoordinates CenterPixelCoordinates { get; }
    bool IsSelected { get; set; }
    Bounds Boundary { get; }
    bool IsTapped(PixelCoordinates pixelCoordinates);
}
