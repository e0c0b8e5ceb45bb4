/*
 * Declares the text-specific interaction operations. These cover creating models for new and
 * duplicated drawings, refreshing, hit-testing, moving shapes, following chart transformations and
 * writing pixel positions back as drawing points.
 */
using Core.Tools.System;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Extensions;
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;
using System;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;

public interface ITextInteractionStrategy : IRenderingModelInteractionStrategy
{
    ITextRenderingModel CreateRenderingModel(IUIThreadText drawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper);
    /// <summary>
    /// Receives both the new and the original drawing, so the copy can start from the original's
    /// points.
    /// </summary>
    ITextRenderingModel CreateRenderingModelForDuplicatedDrawing(IUIThreadText newUIThreadText, IUIThreadText originalUIThreadText, Bounds screenBounds, IUIThreadTransformationsProvider uiThreadTransformationsProvider, IChartSymbolWrapper chartSymbolWrapper);
    /// <summary>
    /// The transformations provider and the bounds are named _ and __, which marks them as unused
    /// by this operation.
    /// </summary>
    void UpdateRenderingModel(ITextRenderingModel renderingModel, IUIThreadText drawing, IUIThreadTransformationsProvider _, Bounds __);
    /// <summary>
    /// Unlike the arrow and beam versions, this result is not nullable.
    /// </summary>
    IShape GetTappedShape(ITextRenderingModel renderingModel, PixelCoordinates pixelCoordinates);
    void MoveShape(ITextRenderingModel renderingModel, IShape shape, PixelCoordinates newCoordinates, IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);
    void HandleTransformationChanges(ITextRenderingModel textRenderingModel, IUIThreadText uiThreadText, IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);
    void UpdateDrawingPoints(ITextRenderingModel renderingModel, IUIThreadText uiThreadText, IUIThreadTransformationsProvider uiThreadTransformationsProvider);
}
