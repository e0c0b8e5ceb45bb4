/*
 * Record giving a pitchfork drawing's id and three points for a UI-thread points update.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Pitchfork;

public sealed record UpdateUIThreadPitchforkPointsMessage(
    string DrawingId,
    IPoint PointA,
    IPoint PointB,
    IPoint PointC) : IUpdateUIThreadDrawingPointsMessage;
