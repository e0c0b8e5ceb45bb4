/*
 * Bridges the untyped placement interface to typed hooks for one drawing kind. Each explicit
 * interface member casts its drawing or rendering model argument to TDrawing or TRenderingModel.
 * It then forwards the remaining arguments unchanged to the matching protected abstract method.
 * Subclasses implement only the typed hooks and never see the untyped models.
 */
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;

/// <summary>
/// Casts the untyped drawing and rendering model to the types of one drawing kind; a wrong type
/// throws.
/// </summary>
public abstract class DrawingPlacementStrategyBase<TDrawing, TRenderingModel> : IDrawingPlacementStrategy
    where TDrawing : IUIThreadDrawing
    where TRenderingModel : IRenderingModel
{
    /// <summary>
    /// The interface members are explicit, so code that holds the concrete type sees only the typed
    /// protected hooks and cannot call them with an untyped model.
    /// </summary>
    IRenderingModel IDrawingPlacementStrategy.CreatePrototypeRenderingModel(IUIThreadDrawing drawing, Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper) =>
        CreatePrototypeRenderingModel((TDrawing)drawing, screenBounds, transformationsProvider, chartSymbolWrapper);

    /// <summary>
    /// Forwards the new centre in pixels, the transformations and the screen bounds to the typed
    /// MoveCurrentPoint.
    /// </summary>
    void IDrawingPlacementStrategy.MoveCurrentPoint(IRenderingModel renderingModel, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds) =>
        MoveCurrentPoint((TRenderingModel)renderingModel, newCenterCoordinates, transformationsProvider, screenBounds);

    void IDrawingPlacementStrategy.PlaceCurrentPoint(IRenderingModel renderingModel) =>
        PlaceCurrentPoint((TRenderingModel)renderingModel);

    /// <summary>
    /// The answer comes from the typed hook alone; this wrapper adds no state of its own.
    /// </summary>
    bool IDrawingPlacementStrategy.IsDrawingFinished(IRenderingModel renderingModel) =>
        IsDrawingFinished((TRenderingModel)renderingModel);

    protected abstract TRenderingModel CreatePrototypeRenderingModel(TDrawing drawing, Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper);

    protected abstract void MoveCurrentPoint(TRenderingModel renderingModel, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds);

    protected abstract void PlaceCurrentPoint(TRenderingModel renderingModel);

    protected abstract bool IsDrawingFinished(TRenderingModel renderingModel);
}
