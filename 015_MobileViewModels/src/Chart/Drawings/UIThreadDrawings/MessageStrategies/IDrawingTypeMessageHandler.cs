using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// Builds and applies the messages of one drawing type, in both directions between the main-thread
/// drawing and its UI-thread copy.
/// </summary>
public interface IDrawingTypeMessageHandler
{
    ICreateDrawingMessage NewCreateDrawingMessage(IMainThreadDrawing drawing);

    IUpdateUIThreadDrawingSettingsMessage NewUpdateUIThreadDrawingSettingsMessage(IMainThreadDrawing drawing);

    IUpdateUIThreadDrawingPointsMessage NewUpdateUIThreadDrawingPointsMessage(IMainThreadDrawing drawing);

    IUpdateMainThreadDrawingPointsMessage NewUpdateMainThreadDrawingPointsMessage(IUIThreadDrawing drawing);

    void UpdateMainThreadDrawingPoints(IMainThreadDrawing drawing, IUpdateMainThreadDrawingPointsMessage message);

    IUIThreadDrawing Create(ICreateDrawingMessage message);

    void UpdateSettings(IUIThreadDrawing drawing, IUpdateUIThreadDrawingSettingsMessage message);

    void UpdatePoints(IUIThreadDrawing drawing, IUpdateUIThreadDrawingPointsMessage message);
}
