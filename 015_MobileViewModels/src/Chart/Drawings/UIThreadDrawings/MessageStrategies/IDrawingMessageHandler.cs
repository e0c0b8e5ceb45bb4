using Core.Container;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// Applies messages from the main thread to UI-thread drawings of any type.
/// </summary>
public interface IDrawingMessageHandler
{
    IUIThreadDrawing Create(ICreateDrawingMessage message);

    void UpdateSettings(IUIThreadDrawing drawing, IUpdateUIThreadDrawingSettingsMessage message);

    void UpdatePoints(IUIThreadDrawing drawing, IUpdateUIThreadDrawingPointsMessage message);
}
