/*
 * Main-thread update carrying a vertical line's nullable time, with drawing type fixed to
 * VerticalLine.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.VerticalLine;

public sealed record UpdateMainThreadVerticalLineMessage(string DrawingId, DateTime? DateTime)
    : IUpdateMainThreadDrawingPointsMessage
{
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.VerticalLine;
}
