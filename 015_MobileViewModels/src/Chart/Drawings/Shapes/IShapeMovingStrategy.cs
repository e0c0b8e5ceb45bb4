/*
 * Takes a shape and a wanted center pixel; returns whether it moved and the resulting center.
 */
using Core.Container;
using Mobile.Domain.Geometry;
namespace Mobile.ViewModels.Chart.Drawings.Shapes
{
    public interface IShapeMovingStrategy
    {
        bool TryMove(IShape shape, PixelCoordinates desiredCenterCoordinates, out PixelCoordinates newCenterCoordinates);
    }
}
