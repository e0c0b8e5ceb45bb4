/*
 * Declares the beam interaction operations on beam drawings and models: creation, duplication,
 * refresh, hit-testing, moving, transformation handling and point write-back.
 */
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Extensions;
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

public interface IBeamInteractionStrategy : IRenderingModelInteractionStrategy
{
    IBeamRenderingModel CreateRenderingModel(IUIThreadBeam drawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper);
    IBeamRenderingModel CreateRenderingModelForDuplicatedDrawing(IUIThreadBeam newUIThreadBeam, IUIThreadBeam originalUIThreadBeam, Bounds screenBounds, IUIThreadTransformationsProvider uiThreadTransformationsProvider, IChartSymbolWrapper chartSymbolWrapper);
    /// <summary>
    /// Same member set as the arrow-line interface, which narrows these types to arrow lines.
    /// </summary>
    void UpdateRenderingModel(IBeamRenderingModel renderingModel, IUIThreadBeam drawing, IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);
    /// <summary>
    /// May return null; only a non-null result should be passed on to MoveShape.
    /// </summary>
    IShape? GetTappedShape(IBeamRenderingModel renderingModel, PixelCoordinates pixelCoordinates);
    void MoveShape(IBeamRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates, IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);
    /// <summary>
    /// Receives the drawing alongside the model, which gives access to its stored points when the
    /// chart transformation changes.
    /// </summary>
    void HandleTransformationChanges(IBeamRenderingModel renderingModel, IUIThreadBeam uiThreadBeam, IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);
    void UpdateDrawingPoints(IBeamRenderingModel renderingModel, IUIThreadBeam drawing, IUIThreadTransformationsProvider uiThreadTransformationsProvider);
}
