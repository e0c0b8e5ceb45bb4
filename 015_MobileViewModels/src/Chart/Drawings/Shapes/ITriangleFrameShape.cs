/*
 * Describes a triangle frame set by three pixel points A, B and C, with line and fill styling and
 * a selection state. Like the other frame shapes, it exposes its center, bounds and moving kind
 * and a tap hit test.
 */
using Mobile.ViewModels.Extensions;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes
{
    public interface ITriangleFrameShape : IFillableFrameShape
    {
        PixelCoordinates PixelACoordinates { get; set; }
        PixelCoordinates PixelBCoordinates { get; set; }
        PixelCoordinates PixelCCoordinates { get; set; }
        ShapeMovingInteractionKind MovingInteractionKind { get; }
        PixelCoordinates CenterPixelCoordinates { get; }
        Geometry.Bounds Boundary { get; }
        bool IsSelected { get; set; }
        LineParameters LineParameters { get; set; }
        FillParameters FillParameters { get; set; }
        bool IsTapped(PixelCoordinates pixelCoordinates);
    }
}
