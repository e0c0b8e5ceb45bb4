/*
 * Describes a triangle copy with three points A, B and C on a fillable drawing base.
 */
using Mobile.Domain.Drawings.Fillable.Triangle;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadTriangle : IUIThreadFillableDrawing
{
    IPoint PointA { get; set; }
    IPoint PointB { get; set; }
    IPoint PointC { get; set; }
}
