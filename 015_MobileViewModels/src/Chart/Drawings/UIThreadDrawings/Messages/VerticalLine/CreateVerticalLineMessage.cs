/*
 * Immutable creation message for a vertical line whose time may be null; IsPrototype defaults to
 * false.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.VerticalLine;

public sealed record CreateVerticalLineMessage(
    string DrawingId,
    string OriginalDrawingId,
    DateTime? DateTime,
    bool IsPrototype = false) : ICreateDrawingMessage
{
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.VerticalLine;
}
