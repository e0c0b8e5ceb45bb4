/*
 * Record for a rectangle's UpdatePointFromMainThread message, carrying only the drawing id and the
 * new A and C points.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Annotations;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Rectangle;

[DrawingMessage(Type = UIThreadDrawingType.Rectangle, MessageType = DrawingMessageType.UpdatePointFromMainThread)]
public sealed record UpdateMainThreadRectangleMessage(
    string DrawingId,
    IPoint APoint,
    IPoint CPoint) : IUpdateMainThreadDrawingPointsMessage
{
    /// <summary>
    /// Returns the same Rectangle value as the attribute's Type, so change both together.
    /// </summary>
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.Rectangle;
}
