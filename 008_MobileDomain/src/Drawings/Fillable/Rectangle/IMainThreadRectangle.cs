/*
 * Rectangle drawing defined by its top-left and bottom-right corner points.
 */
namespace Mobile.Domain.Drawings.Fillable.Rectangle;

public interface IMainThreadRectangle : IMainThreadDrawingWithLinesAndFill
{
    new IPoint TopLeftPoint { get; }
    new IPoint BottomRightPoint { get; }
}
