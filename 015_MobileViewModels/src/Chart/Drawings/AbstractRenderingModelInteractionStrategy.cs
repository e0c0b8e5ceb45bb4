/*
 * Adapts the untyped IRenderingModelInteractionStrategy calls to strongly typed abstract members,
 * so a subclass handles only its own rendering model type and drawing type. Each interface member
 * converts the IRenderingModel and IUIThreadDrawing arguments to TRenderingModel and TDrawing,
 * then forwards the call to the typed member of the same name. A subclass must implement creation,
 * duplication, model and point updates, shape moves, transformation handling and hit testing.
 * Symbol-change handling is optional and does nothing unless overridden. The only state is
 * DrawingType, fixed at construction.
 */
#nullable enable

using Core.Tools.Extensions;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings
{
  /// <summary>
  /// Base class for all rendering model interaction strategies
  /// </summary>
  public abstract class AbstractRenderingModelInteractionStrategy<TRenderingModel, TDrawing> : IRenderingModelInteractionStrategy
    where TRenderingModel : class, IRenderingModel
    where TDrawing : class, IUIThreadDrawing
  {
    /// <summary>
    /// The drawing type is set only here and stays the same for the life of the strategy.
    /// </summary>
    protected AbstractRenderingModelInteractionStrategy(UIThreadDrawingType drawingType)
    {
      DrawingType = drawingType;
    }

    public UIThreadDrawingType DrawingType { get; }
    /// <summary>
    /// The result is returned as IRenderingModel directly, because the TRenderingModel constraint
    /// requires it to implement that interface.
    /// </summary>
    IRenderingModel IRenderingModelInteractionStrategy.CreateRenderingModel(IUIThreadDrawing uiThreadDrawing, Bounds screenBounds,
      IUIThreadTransformationsProvider uiThreadTransformationsProvider, IChartSymbolWrapper chartSymbolWrapper) =>
      CreateRenderingModel(uiThreadDrawing.CastTo<TDrawing>(), screenBounds, uiThreadTransformationsProvider, chartSymbolWrapper);

    /// <summary>
    /// Both drawings use explicit C# casts, so a drawing that is not a TDrawing throws
    /// InvalidCastException here, before the subclass runs.
    /// </summary>
    IRenderingModel IRenderingModelInteractionStrategy.CreateRenderingModelForDuplicatedDrawing(IUIThreadDrawing newUiThreadDrawing, IUIThreadDrawing originalUiThreadDrawing,
      Bounds screenBounds,
      IUIThreadTransformationsProvider uiThreadTransformationsProvider, IChartSymbolWrapper chartSymbolWrapper) =>
      CreateRenderingModelForDuplicatedDrawing((TDrawing)newUiThreadDrawing, (TDrawing)originalUiThreadDrawing, screenBounds, uiThreadTransformationsProvider, chartSymbolWrapper);

    void IRenderingModelInteractionStrategy.UpdateRenderingModel(IRenderingModel renderingModel, IUIThreadDrawing uiThreadDrawing,
      IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
      UpdateRenderingModel(
        renderingModel.CastTo<TRenderingModel>(),
        uiThreadDrawing.CastTo<TDrawing>(),
        uiThreadTransformationsProvider,
        screenBounds);
    }

    /// <summary>
    /// Forwards to the typed UpdateDrawingPoints, which, unlike UpdateRenderingModel, receives no
    /// screen bounds.
    /// </summary>
    void IRenderingModelInteractionStrategy.UpdateDrawingPoints(IRenderingModel renderingModel, IUIThreadDrawing uiThreadDrawing,
      IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
      UpdateDrawingPoints(
        renderingModel.CastTo<TRenderingModel>(),
        uiThreadDrawing.CastTo<TDrawing>(),
        uiThreadTransformationsProvider);
    }

    /// <summary>
    /// Only the rendering model is converted; the shape and the new center coordinates go to the
    /// subclass unchanged.
    /// </summary>
    void IRenderingModelInteractionStrategy.MoveShape(IRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates,
      IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
      MoveShape(renderingModel.CastTo<TRenderingModel>(), shape, newCenterCoordinates, transformationsProvider, screenBounds);
    }

    void IRenderingModelInteractionStrategy.HandleTransformationChanges(IRenderingModel renderingModel, IUIThreadDrawing uiThreadDrawing,
      IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
      // The drawing is converted with an explicit cast, while the model goes through CastTo as in
      // the other forwarders.
      HandleTransformationChanges(renderingModel.CastTo<TRenderingModel>(), (TDrawing)uiThreadDrawing, transformationsProvider, screenBounds);
    }

    public abstract TRenderingModel CreateRenderingModel(TDrawing drawing, Bounds screenBounds,
      IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper);

    public abstract TRenderingModel CreateRenderingModelForDuplicatedDrawing(TDrawing newUIThreadDrawing, TDrawing originalUIThreadDrawing, Bounds screenBounds,
      IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper);

    public abstract void UpdateRenderingModel(TRenderingModel renderingModel, TDrawing uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds);

    public abstract void UpdateDrawingPoints(TRenderingModel renderingModel, TDrawing uiThreadDrawing,
      IUIThreadTransformationsProvider uiThreadTransformationsProvider);

    public abstract void MoveShape(TRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates,
      IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);

    public abstract void HandleTransformationChanges(TRenderingModel renderingModel, TDrawing uiThreadDrawing,
      IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);

    /// <summary>
    /// By default symbol changes are ignored, so a subclass overrides this only when its model
    /// depends on the chart symbol.
    /// </summary>
    public virtual void HandleSymbolChanges(TRenderingModel renderingModel, TDrawing uiThreadDrawing,
      IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
    }

    /// <summary>
    /// This overload takes the base interfaces and calls the typed overload above. After conversion
    /// the arguments are TRenderingModel and TDrawing, so overload resolution picks the more
    /// specific virtual method and the call does not recurse.
    /// </summary>
    public void HandleSymbolChanges(IRenderingModel renderingModel, IUIThreadDrawing uiThreadDrawing,
      IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
      HandleSymbolChanges(
        renderingModel.CastTo<TRenderingModel>(),
        (TDrawing)uiThreadDrawing,
        transformationsProvider,
        screenBounds);
    }

    IShape? IRenderingModelInteractionStrategy.GetTappedShape(IRenderingModel renderingModel, PixelCoordinates pixelCoordinates)
    {
      return GetTappedShape(renderingModel.CastTo<TRenderingModel>(), pixelCoordinates);
    }

    /// <summary>
    /// The nullable return type allows null when no shape of the model lies at the given pixel
    /// coordinates.
    /// </summary>
    public abstract IShape? GetTappedShape(TRenderingModel renderingModel, PixelCoordinates pixelCoordinates);
  }
}
