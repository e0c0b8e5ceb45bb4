/*
 * A fillable UI-thread rectangle spanning two points: the start point is stored as APoint and the
 * end point as CPoint.
 */
using Mobile.Domain.Drawings.Fillable.Rectangle;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public sealed class UIThreadRectangle : UIThreadFillableDrawingBase, IUIThreadRectangle
{
    public UIThreadRectangle(string drawingId, string? originalDrawingId, IPoint startPoint, IPoint endPoint, bool isPrototype)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.Rectangle, isPrototype)
    {
        APoint = startPoint;
        CPoint = endPoint;
    }

    public IPoint APoint { get; set; }
    public IPoint CPoint { get; set; }
}
