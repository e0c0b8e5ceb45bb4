/*
 * A UI-thread horizontal line described by a single price. The price is nullable, so a line can
 * exist before it has one.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.HorizontalLine;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public sealed class UIThreadHorizontalLine : UIThreadDrawingBase, IUIThreadHorizontalLine
{
    public UIThreadHorizontalLine(string drawingId, string? originalDrawingId, double? price, bool isPrototype)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.HorizontalLine, isPrototype)
    {
        Price = price;
    }

    public double? Price { get; set; }
}
