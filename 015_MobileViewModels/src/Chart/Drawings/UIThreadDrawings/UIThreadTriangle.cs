/*
 * A fillable UI-thread triangle whose three points are stored in constructor order: point1 as
 * PointA, point2 as PointB and point3 as PointC.
 */
using Mobile.Domain.Drawings.Fillable.Triangle;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public sealed class UIThreadTriangle : UIThreadFillableDrawingBase, IUIThreadTriangle
{
    public UIThreadTriangle(string drawingId, string? originalDrawingId, IPoint point1, IPoint point2, IPoint point3, bool isPrototype)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.Triangle, isPrototype)
    {
        PointA = point1;
        PointB = point2;
        PointC = point3;
    }

    public IPoint PointA { get; set; }
    public IPoint PointB { get; set; }
    public IPoint PointC { get; set; }
}
