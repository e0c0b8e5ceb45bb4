/*
 * Decides where a dragged shape's center may go, based on the shape's MovingInteractionKind. Any
 * axis that is locked keeps the value of the current center.
 */
using Core.Container;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes
{
    [Export(InstanceKind.SingleInstancePerApp, typeof(IShapeMovingStrategy))]
    public class ShapeMovingStrategy : IShapeMovingStrategy
    {
        public bool TryMove(IShape shape, PixelCoordinates desiredCenterCoordinates,
            out PixelCoordinates newCenterCoordinates)
        {
            // For a center at (50,80) and a desired center at (70,120): MoveVertically gives
            // (50,120), MoveHorizontally gives (70,80), and moving on both axes gives (70,120).
            // None returns false and leaves the out value at its default.
            switch (shape.MovingInteractionKind)
            {
                case ShapeMovingInteractionKind.None:
                    newCenterCoordinates = default;
                    return false;
                case ShapeMovingInteractionKind.MoveVertically:
                    newCenterCoordinates = new PixelCoordinates(shape.CenterPixelCoordinates.X,
                        desiredCenterCoordinates.Y);
                    return true;
                case ShapeMovingInteractionKind.MoveHorizontally:
                    newCenterCoordinates = new PixelCoordinates(desiredCenterCoordinates.X,
                        shape.CenterPixelCoordinates.Y);
                    return true;
                case ShapeMovingInteractionKind.MoveVerticallyAndHorizontally:
                    newCenterCoordinates = desiredCenterCoordinates;
                    return true;
                default:
                    // Any other kind value throws instead of returning a position.
                    throw new ArgumentOutOfRangeException(@"Unsupported ShapeMovingInteractionKind");
            }
        }
    }
}
