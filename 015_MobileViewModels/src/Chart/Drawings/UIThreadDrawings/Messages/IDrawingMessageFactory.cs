/*
 * Builds every message exchanged between the two copies of a drawing. Methods that take an
 * IMainThreadDrawing produce UI-bound messages, and the two that take an IUIThreadDrawing produce
 * main-bound ones.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;

public interface IDrawingMessageFactory
{
    ICreateDrawingMessage NewCreateDrawingMessage(IMainThreadDrawing drawing);
    IUpdateUIThreadDrawingSettingsMessage NewUpdateUiThreadDrawingSettingsMessage(IMainThreadDrawing drawing);
    UpdateUiThreadDrawingSelectedShapeMessage NewUpdateUiThreadDrawingSelectedShapeMessage(IMainThreadDrawing mainThreadDrawing);
    /// <summary>
    /// The selected-shape messages come back as concrete types, not as interfaces like the rest.
    /// </summary>
    UpdateMainThreadDrawingSelectedShapeMessage NewUpdateMainThreadSelectedShapeMessage(IUIThreadDrawing uiThreadDrawing);
    IUpdateUIThreadDrawingPointsMessage NewUpdateDrawingPointsMessage(IMainThreadDrawing mainThreadDrawing);
    IDeleteUIThreadDrawingMessage NewDeleteDrawingMessage(IMainThreadDrawing drawing);
    IUpdateMainThreadDrawingPointsMessage NewUpdateMainThreadDrawingPointsMessage(IUIThreadDrawing uiThreadDrawing);
}
