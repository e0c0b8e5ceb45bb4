/*
 * Forwards the three UI-thread operations to the handler the provider returns for a drawing type;
 * it keeps no state beyond the provider.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// Picks the handler of the drawing's type: the message's type on creation, the drawing's own type
/// on updates.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IDrawingMessageHandler))]
public sealed class DrawingMessageHandler : IDrawingMessageHandler
{
    private readonly IMessageHandlerProvider _messageHandlerProvider;

    public DrawingMessageHandler(IMessageHandlerProvider messageHandlerProvider)
    {
        _messageHandlerProvider = messageHandlerProvider;
    }

    public IUIThreadDrawing Create(ICreateDrawingMessage message) =>
        _messageHandlerProvider.GetHandler(message.DrawingType).Create(message);

    /// <summary>
    /// Keyed on the drawing, not the message. A settings or points message of another kind
    /// therefore reaches the drawing's handler and, in handlers built on
    /// DrawingTypeMessageHandlerBase, fails the cast there.
    /// </summary>
    public void UpdateSettings(IUIThreadDrawing drawing, IUpdateUIThreadDrawingSettingsMessage message) =>
        _messageHandlerProvider.GetHandler(drawing.DrawingType).UpdateSettings(drawing, message);

    public void UpdatePoints(IUIThreadDrawing drawing, IUpdateUIThreadDrawingPointsMessage message) =>
        _messageHandlerProvider.GetHandler(drawing.DrawingType).UpdatePoints(drawing, message);
}
