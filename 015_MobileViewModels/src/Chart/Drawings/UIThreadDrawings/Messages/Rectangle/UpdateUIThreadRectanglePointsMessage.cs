/*
 * Record for a rectangle's UpdatePointFromUIThread message; its points are named top-left and
 * bottom-right rather than A and C, and it declares no DrawingType property.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Annotations;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Rectangle;

[DrawingMessage(Type = UIThreadDrawingType.Rectangle, MessageType = DrawingMessageType.UpdatePointFromUIThread)]
public sealed record UpdateUIThreadRectanglePointsMessage(
    string DrawingId,
    IPoint TopLeftPoint,
    IPoint BottomRightPoint) : IUpdateUIThreadDrawingPointsMessage;
