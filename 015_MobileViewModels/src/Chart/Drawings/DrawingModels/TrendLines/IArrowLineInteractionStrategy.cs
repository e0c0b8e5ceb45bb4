/*
 * Declares the arrow-line interaction operations. They mirror the beam interaction interface
 * member for member but are typed to arrow drawings and models, so implementations need no casts.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

public interface IArrowLineInteractionStrategy : IRenderingModelInteractionStrategy
{
    IArrowLineRenderingModel CreateRenderingModel(IUIThreadArrowLine drawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper);
    /// <summary>
    /// Receives both the new and the original drawing, so the copy can start from the original's
    /// points.
    /// </summary>
    IArrowLineRenderingModel CreateRenderingModelForDuplicatedDrawing(IUIThreadArrowLine newUIThreadArrowLine, IUIThreadArrowLine originalUIThreadArrowLine, Bounds screenBounds, IUIThreadTransformationsProvider uiThreadTransformationsProvider, IChartSymbolWrapper chartSymbolWrapper);
    void UpdateRenderingModel(IArrowLineRenderingModel renderingModel, IUIThreadArrowLine drawing, IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);
    /// <summary>
    /// The result is nullable, so callers must check it before passing a shape to MoveShape.
    /// </summary>
    IShape? GetTappedShape(IArrowLineRenderingModel renderingModel, PixelCoordinates pixelCoordinates);
    /// <summary>
    /// The target is given as the new centre of the dragged shape, not as an offset.
    /// </summary>
    void MoveShape(IArrowLineRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates, IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);
    void HandleTransformationChanges(IArrowLineRenderingModel renderingModel, IUIThreadArrowLine uiThreadArrowLine, IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);
    void UpdateDrawingPoints(IArrowLineRenderingModel renderingModel, IUIThreadArrowLine drawing, IUIThreadTransformationsProvider uiThreadTransformationsProvider);
}
