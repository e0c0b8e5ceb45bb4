/*
 * UI-thread counterpart carrying a vertical line's id and nullable time.
 */
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.VerticalLine;

public sealed record UpdateUIThreadVerticalLinePointsMessage(string DrawingId, DateTime? DateTime)
    : IUpdateUIThreadDrawingPointsMessage;
