/*
 * Declares, for one drawing type, the two-way link between a UI-thread drawing and the rendering
 * model drawn on screen. Models are created from a drawing, and a duplicate also gets its
 * original. Changes then flow in both directions: from the drawing, the transformations or the
 * symbol into the model, and from model edits or shape moves back into drawing points. Most calls
 * take a transformations provider and the screen bounds, which tie chart values to pixels.
 */
#nullable enable

using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings
{
  /// <summary>
  /// Builds and updates the rendering model of one drawing type from its UI-thread drawing, and
  /// writes user edits of the rendering model back to the drawing.
  /// </summary>
  public interface IRenderingModelInteractionStrategy
  {
    /// <summary>
    /// This value matches the key of IRenderingModelInteractionStrategyProvider.GetStrategy.
    /// </summary>
    UIThreadDrawingType DrawingType { get; }

    IRenderingModel CreateRenderingModel(IUIThreadDrawing uiThreadDrawing, Bounds screenBounds,
      IUIThreadTransformationsProvider uiThreadTransformationsProvider, IChartSymbolWrapper chartSymbolWrapper);

    IRenderingModel CreateRenderingModelForDuplicatedDrawing(IUIThreadDrawing newUiThreadDrawing, IUIThreadDrawing originalUiThreadDrawing,
      Bounds screenBounds, IUIThreadTransformationsProvider uiThreadTransformationsProvider, IChartSymbolWrapper chartSymbolWrapper);

    void UpdateRenderingModel(IRenderingModel renderingModel, IUIThreadDrawing uiThreadDrawing,
      IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds);

    /// <summary>
    /// Runs in the opposite direction to UpdateRenderingModel: the model's positions are written
    /// into the drawing's points.
    /// </summary>
    void UpdateDrawingPoints(IRenderingModel renderingModel, IUIThreadDrawing uiThreadDrawing,
      IUIThreadTransformationsProvider uiThreadTransformationsProvider);

    void MoveShape(IRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates,
      IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);

    void HandleTransformationChanges(IRenderingModel renderingModel, IUIThreadDrawing uiThreadDrawing,
      IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);

    void HandleSymbolChanges(IRenderingModel renderingModel, IUIThreadDrawing uiThreadDrawing,
      IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);

    /// <summary>
    /// The result is nullable, so callers must handle a tap that hits no shape of the model.
    /// </summary>
    IShape? GetTappedShape(IRenderingModel renderingModel, PixelCoordinates pixelCoordinates);
  }
}
