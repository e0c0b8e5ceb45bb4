/*
 * Record holding two drawing ids and three points to create a pitchfork drawing; IsPrototype
 * defaults to false.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Pitchfork;

public sealed record CreatePitchforkMessage(
    string DrawingId,
    string OriginalDrawingId,
    IPoint PointA,
    IPoint PointB,
    IPoint PointC,
    bool IsPrototype = false)
    : ICreateDrawingMessage
{
    /// <summary>
    /// Constant, whatever values the record holds.
    /// </summary>
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.Pitchfork;
}
