/*
 * A UI-thread arrow-line drawing: its points, angle and extension settings come from
 * UIThreadBeamBase, and its type is fixed to ArrowLine.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public sealed class UIThreadArrowLine : UIThreadBeamBase, IUIThreadArrowLine
{
    public UIThreadArrowLine(string drawingId, string? originalDrawingId, IPoint startPoint, IPoint endPoint, bool isPrototype)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.ArrowLine, startPoint, endPoint, isPrototype)
    {
    }
}
