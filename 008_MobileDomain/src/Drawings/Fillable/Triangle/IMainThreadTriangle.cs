/*
 * Fillable triangle drawing with line styling, defined by three points A, B and C.
 */
namespace Mobile.Domain.Drawings.Fillable.Triangle;

public interface IMainThreadTriangle : IMainThreadDrawingWithLinesAndFill
{
    IPoint PointA { get; }
    IPoint PointB { get; }
    IPoint PointC { get; }
}
