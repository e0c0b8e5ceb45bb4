/*
 * A fillable UI-thread ellipse defined by two points: the constructor stores the start point as
 * APoint and the end point as CPoint, keeping the passed references as they are.
 */
using Mobile.Domain.Drawings.Fillable.Ellipse;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public sealed class UIThreadEllipse : UIThreadFillableDrawingBase, IUIThreadEllipse
{
    public UIThreadEllipse(string drawingId, string? originalDrawingId, IPoint startPoint, IPoint endPoint, bool isPrototype)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.Ellipse, isPrototype)
    {
        APoint = startPoint;
        CPoint = endPoint;
    }

    public IPoint APoint { get; set; }
    public IPoint CPoint { get; set; }
}
