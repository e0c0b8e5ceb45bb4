/*
 * Describes a line shape between two pixel points that can be extended to the right without end,
 * with a line style. It offers two tap tests: one takes a tolerance from the caller, and the other
 * leaves the tolerance to the implementation.
 */
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Extensions;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public interface ILineShape : IShape
{
    PixelCoordinates StartPixelCoordinates { get; set; }
    PixelCoordinates EndPixelCoordinates { get; set; }
    bool ExtendInfinitelyToRight { get; set; }
    ShapeMovingInteractionKind MovingInteractionKind { get; }
    PixelCoordinates CenterPixelCoordinates { get; }
    Bounds Boundary { get; }
    bool IsSelected { get; set; }
    bool IsTapped(PixelCoordinates pixelCoordinates);
    LineParameters LineParameters { get; set; }
    bool IsTapped(PixelCoordinates coordinates, double errorDistanceInPixels);
}
