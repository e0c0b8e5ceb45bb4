/*
 * Immutable record with the data to create a rectangle drawing: its id, an original drawing id,
 * two points named A and C, and a prototype flag that defaults to false.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Annotations;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Rectangle;

[DrawingMessage(Type = UIThreadDrawingType.Rectangle, MessageType = DrawingMessageType.Create)]
public sealed record CreateRectangleMessage(
    string DrawingId,
    string OriginalDrawingId,
    IPoint APoint,
    IPoint CPoint,
    bool IsPrototype = false) : ICreateDrawingMessage
{
    /// <summary>
    /// Always returns Rectangle, the same value as the attribute's Type, so change both together.
    /// </summary>
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.Rectangle;
}
