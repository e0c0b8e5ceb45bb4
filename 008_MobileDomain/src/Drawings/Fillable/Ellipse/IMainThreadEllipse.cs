/*
 * Ellipse drawing bounded by its top-left and bottom-right points.
 */
namespace Mobile.Domain.Drawings.Fillable.Ellipse;

public interface IMainThreadEllipse : IMainThreadDrawingWithLinesAndFill
{
    new IPoint TopLeftPoint { get; }
    new IPoint BottomRightPoint { get; }
}
