using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Extensions;
using Point = Mobile.Domain.Drawings.Point;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;

/// <summary>
/// Behaviour of a Fibonacci drawing on top of the shared three-point pivot line: the line geometry
/// goes to the three-points strategy and the levels to the drawing's levels service, which places
/// them again after every change of the pivot.
/// </summary>
public abstract class FibonacciInteractionStrategyBase<TRenderingModel, TDrawing> :
    AbstractRenderingModelInteractionStrategy<TRenderingModel, TDrawing>
    where TRenderingModel : class, IFibonacciPivotRenderingModel where TDrawing : class, IUIThreadTwoPointsDrawing
{
    /// <summary>
    /// Extra margin around the drawing's bounding box for the first tap check, so taps on the
    /// handles at the box edges still pass.
    /// </summary>
    private readonly double _maxDotsTapDistanceInPixels = 20d.ToPixels();
    private readonly IDuplicateTwoPointsRenderingModelService _duplicateTwoPointsRenderingModelService;
    private readonly ILineParametersFactory _lineParametersFactory;
    private readonly IThreePointsLineInteractionStrategy _threePointsLineInteractionStrategy;

    protected FibonacciInteractionStrategyBase(UIThreadDrawingType drawingType,
        IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy,
        ILineParametersFactory lineParametersFactory,
        IDuplicateTwoPointsRenderingModelService duplicateTwoPointsRenderingModelService)
        : base(drawingType)
    {
        _threePointsLineInteractionStrategy = threePointsLineInteractionStrategy;
        _lineParametersFactory = lineParametersFactory;
        _duplicateTwoPointsRenderingModelService = duplicateTwoPointsRenderingModelService;
    }

    public override TRenderingModel CreateRenderingModel(TDrawing drawing, Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        // A drawing without both prices and times gets the beam's default placement: start at a
        // quarter of the width and two thirds of the height, end at three quarters and one third.
        if (_threePointsLineInteractionStrategy.IsNewDrawing(drawing.StartPoint, drawing.EndPoint))
        {
            var width = screenBounds.Width / 4;
            var height = screenBounds.Height / 3;
            return CreateDrawingModel(drawing, new PixelCoordinates(width, screenBounds.Height - height),
                new PixelCoordinates(screenBounds.Width - width, height), transformationsProvider, chartSymbolWrapper, screenBounds);
        }

        return CreateDrawingModel(drawing,
            transformationsProvider.GetPixelCoordinates(new Point(drawing.StartPoint.Price, drawing.StartPoint.DateTime)),
            transformationsProvider.GetPixelCoordinates(new Point(drawing.EndPoint.Price, drawing.EndPoint.DateTime)),
            transformationsProvider, chartSymbolWrapper, screenBounds);
    }

    /// <summary>
    /// Positions come from the original's points, set off by the duplicate offset; the model carries
    /// the new drawing's id.
    /// </summary>
    public override TRenderingModel CreateRenderingModelForDuplicatedDrawing(
        TDrawing newUIThreadDrawing, TDrawing originalUIThreadDrawing, Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper) =>
        _duplicateTwoPointsRenderingModelService.Duplicate(transformationsProvider,
            originalUIThreadDrawing.StartPoint, originalUIThreadDrawing.EndPoint,
            (startPixelCoordinates, endPixelCoordinates) =>
                CreateDrawingModel(newUIThreadDrawing, startPixelCoordinates, endPixelCoordinates, transformationsProvider, chartSymbolWrapper, screenBounds));

    /// <summary>
    /// Refreshes the pivot's style, the levels (rebuilt from the drawing's levels, with its shading) and
    /// the lock; pixel positions of the pivot are set by MoveShape and HandleTransformationChanges.
    /// </summary>
    public override void UpdateRenderingModel(TRenderingModel renderingModel, TDrawing uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        _threePointsLineInteractionStrategy.UpdateRenderingModel(renderingModel.PivotLineModel, false,
            _lineParametersFactory.CreateFromDrawing(uiThreadDrawing));
        UpdateLevels(renderingModel, uiThreadDrawing, uiThreadTransformationsProvider, screenBounds);
        renderingModel.IsLocked = uiThreadDrawing.IsLocked;
    }

    /// <summary>
    /// Writes the pivot's pixel ends back to the drawing's existing points as prices and times.
    /// </summary>
    public override void UpdateDrawingPoints(TRenderingModel renderingModel, TDrawing uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        IPoint start = uiThreadTransformationsProvider.GetPoint(renderingModel.PivotLineModel.LineShape.StartPixelCoordinates);
        IPoint end = uiThreadTransformationsProvider.GetPoint(renderingModel.PivotLineModel.LineShape.EndPixelCoordinates);

        uiThreadDrawing.StartPoint.Price = start.Price;
        uiThreadDrawing.StartPoint.DateTime = start.DateTime;
        uiThreadDrawing.EndPoint.Price = end.Price;
        uiThreadDrawing.EndPoint.DateTime = end.DateTime;
    }

    public override void MoveShape(TRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        _threePointsLineInteractionStrategy.MoveShape(renderingModel.PivotLineModel, shape, newCenterCoordinates);
        AdjustLevels(renderingModel, transformationsProvider, screenBounds);
    }

    public override void HandleTransformationChanges(TRenderingModel renderingModel, TDrawing uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        _threePointsLineInteractionStrategy.HandleTransformationChanges(renderingModel.PivotLineModel,
            uiThreadDrawing.StartPoint, uiThreadDrawing.EndPoint, transformationsProvider);
        AdjustLevels(renderingModel, transformationsProvider, screenBounds);
    }

    /// <summary>
    /// Only the pivot line and its handles can be tapped; the levels cannot.
    /// </summary>
    public override IShape? GetTappedShape(TRenderingModel renderingModel, PixelCoordinates pixelCoordinates)
    {
        if (!renderingModel.TapBounds.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return null;

        return _threePointsLineInteractionStrategy.GetTappedShape(renderingModel.PivotLineModel, pixelCoordinates);
    }

    private TRenderingModel CreateDrawingModel(TDrawing drawing, PixelCoordinates startCoordinates,
        PixelCoordinates endCoordinates, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper, Bounds screenBounds)
    {
        var pivotLineModel = _threePointsLineInteractionStrategy.CreateRenderingModel(startCoordinates, endCoordinates);
        return CreateRenderingModel(drawing, pivotLineModel, screenBounds, transformationsProvider, chartSymbolWrapper);
    }

    /// <summary>
    /// The rendering model around the pivot line, its levels set from the drawing.
    /// </summary>
    protected abstract TRenderingModel CreateRenderingModel(TDrawing drawing, IThreePointsLineModel pivotLineModel,
        Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper);

    /// <summary>
    /// Rebuilds the levels from the drawing's levels, with its shading.
    /// </summary>
    protected abstract void UpdateLevels(TRenderingModel renderingModel, TDrawing uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);

    protected abstract void AdjustLevels(TRenderingModel renderingModel,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds);
}
