/*
 * Contract for the pitchfork interaction strategy. It covers creating and duplicating models,
 * updating them from the drawing, hit-testing, moving shapes, reacting to transformation changes
 * and updating the drawing's points.
 */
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

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork
{
    public interface IPitchforkInteractionStrategy : IRenderingModelInteractionStrategy
    {
        IPitchforkRenderingModel CreateRenderingModel(IUIThreadPitchfork drawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper);
        /// <summary>
        /// Gets both the new drawing and the original, so the duplicate can be built from the
        /// original.
        /// </summary>
        IPitchforkRenderingModel CreateRenderingModelForDuplicatedDrawing(IUIThreadPitchfork newUIThreadPitchfork, IUIThreadPitchfork originalUIThreadPitchfork, Bounds screenBounds, IUIThreadTransformationsProvider uiThreadTransformationsProvider, IChartSymbolWrapper chartSymbolWrapper);
        void UpdateRenderingModel(IPitchforkRenderingModel renderingModel, IUIThreadPitchfork drawing, IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds);
        /// <summary>
        /// The return type is not nullable, unlike the horizontal line's GetTappedShape.
        /// </summary>
        IShape GetTappedShape(IPitchforkRenderingModel renderingModel, PixelCoordinates pixelCoordinates);
        /// <summary>
        /// The shape argument selects which part of the pitchfork the drag moves.
        /// </summary>
        void MoveShape(IPitchforkRenderingModel renderingModel, IShape shape, PixelCoordinates newCoordinates, IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);
        /// <summary>
        /// Takes the drawing together with the new transformations, so the model can be re-placed
        /// in pixels.
        /// </summary>
        void HandleTransformationChanges(IPitchforkRenderingModel pitchforkRenderingModel, IUIThreadPitchfork uiThreadPitchfork, IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);
        void UpdateDrawingPoints(IPitchforkRenderingModel renderingModel, IUIThreadPitchfork uiThreadPitchfork, IUIThreadTransformationsProvider uiThreadTransformationsProvider);
    }
}
