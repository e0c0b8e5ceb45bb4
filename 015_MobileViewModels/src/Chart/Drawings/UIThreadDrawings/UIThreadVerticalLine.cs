/*
 * A UI-thread vertical line described by a single date-time. The date-time is nullable, so the
 * line can exist before it is placed.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.VerticalLine;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public sealed class UIThreadVerticalLine : UIThreadDrawingBase, IUIThreadVerticalLine
{
    public UIThreadVerticalLine(string drawingId, string? originalDrawingId, DateTime? dateTime, bool isPrototype)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.VericalLine, isPrototype)
    {
        DateTime = dateTime;
    }

    public DateTime? DateTime { get; set; }
}
