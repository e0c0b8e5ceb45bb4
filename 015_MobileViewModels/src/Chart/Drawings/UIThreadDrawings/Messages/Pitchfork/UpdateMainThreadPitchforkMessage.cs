/*
 * Record giving a pitchfork drawing's id and three points for a main-thread update; DrawingType is
 * always Pitchfork.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Pitchfork;

public sealed record UpdateMainThreadPitchforkMessage(
    string DrawingId,
    IPoint PointA,
    IPoint PointB,
    IPoint PointC) : IUpdateMainThreadDrawingPointsMessage
{
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.Pitchfork;
}
