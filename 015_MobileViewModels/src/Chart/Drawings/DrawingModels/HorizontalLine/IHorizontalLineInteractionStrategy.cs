/*
 * Contract for the horizontal line interaction strategy. It covers building a rendering model from
 * a drawing or from a duplicate, updating it from the drawing, and moving its shapes. It also
 * covers reacting to transformation changes and finding the tapped shape. Every method works on
 * the horizontal line model and drawing types, not on the base interfaces.
 */
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Panels.Drawings;
using static Mobile.ViewModels.Extensions.ScaleExtensions;
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.HorizontalLine;

public interface IHorizontalLineInteractionStrategy : IRenderingModelInteractionStrategy
{
    /// <summary>
    /// Builds a new model from the drawing using the current screen bounds and transformations.
    /// </summary>
    IHorizontalLineRenderingModel CreateRenderingModel(IUIThreadHorizontalLine drawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper);
    /// <summary>
    /// Takes both the new drawing and the original, so a duplicate can be built from the original's
    /// state.
    /// </summary>
    IHorizontalLineRenderingModel CreateRenderingModelForDuplicatedDrawing(IUIThreadHorizontalLine newUIThreadHorizontalLine, IUIThreadHorizontalLine originalUIThreadHorizontalLine, Bounds screenBounds, IUIThreadTransformationsProvider uiThreadTransformationsProvider, IChartSymbolWrapper chartSymbolWrapper);
    /// <summary>
    /// Receives both the transformations provider and the screen bounds, so it can re-place the
    /// line in pixels.
    /// </summary>
    void UpdateRenderingModel(IHorizontalLineRenderingModel renderingModel, IUIThreadHorizontalLine uiThreadDrawing, IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds);
    void UpdateDrawingPoints(IHorizontalLineRenderingModel renderingModel, IUIThreadHorizontalLine uiThreadDrawing, IUIThreadTransformationsProvider uiThreadTransformationsProvider);
    /// <summary>
    /// The shape argument tells the strategy which part, such as the line or the central dot, the
    /// drag applies to.
    /// </summary>
    void MoveShape(IHorizontalLineRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates, IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);
    void HandleTransformationChanges(IHorizontalLineRenderingModel renderingModel, IUIThreadHorizontalLine uiThreadDrawing, IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);
    /// <summary>
    /// Returns a nullable shape, so callers must handle a tap that hits nothing.
    /// </summary>
    IShape? GetTappedShape(IHorizontalLineRenderingModel renderingModel, PixelCoordinates pixelCoordinates);
}
