using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Extensions;
using Point = Mobile.Domain.Drawings.Point;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciRetracement;

/// <summary>
/// Retracement behaviour on top of the shared three-point pivot line: the line geometry goes to the
/// three-points strategy and the levels to the Fibonacci levels service, which places them again
/// after every change of the pivot.
/// </summary>
[Export(typeof(IFibonacciRetracementInteractionStrategy))]
public sealed class FibonacciRetracementInteractionStrategy : AbstractRenderingModelInteractionStrategy<
    IFibonacciRetracementRenderingModel, IUIThreadFibonacciRetracement>, IFibonacciRetracementInteractionStrategy
{
    /// <summary>
    /// Extra margin around the drawing's bounding box for the first tap check, so taps on the
    /// handles at the box edges still pass.
    /// </summary>
    private readonly double _maxDotsTapDistanceInPixels = 20d.ToPixels();
    private readonly IDuplicateTwoPointsRenderingModelService _duplicateTwoPointsRenderingModelService;
    private readonly IFibonacciLevelsService _levelsService;
    private readonly ILineParametersFactory _lineParametersFactory;
    private readonly IThreePointsLineInteractionStrategy _threePointsLineInteractionStrategy;

    public FibonacciRetracementInteractionStrategy(
        IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy,
        IFibonacciLevelsService levelsService,
        ILineParametersFactory lineParametersFactory,
        IDuplicateTwoPointsRenderingModelService duplicateTwoPointsRenderingModelService)
        : base(UIThreadDrawingType.FibonacciRetracement)
    {
        _threePointsLineInteractionStrategy = threePointsLineInteractionStrategy;
        _levelsService = levelsService;
        _lineParametersFactory = lineParametersFactory;
        _duplicateTwoPointsRenderingModelService = duplicateTwoPointsRenderingModelService;
    }

    public override IFibonacciRetracementRenderingModel CreateRenderingModel(IUIThreadFibonacciRetracement drawing, Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        // A retracement without both prices and times gets the beam's default placement: start at a
        // quarter of the width and two thirds of the height, end at three quarters and one third.
        if (_threePointsLineInteractionStrategy.IsNewDrawing(drawing.StartPoint, drawing.EndPoint))
        {
            var width = screenBounds.Width / 4;
            var height = screenBounds.Height / 3;
            return CreateDrawingModel(drawing, new PixelCoordinates(width, screenBounds.Height - height),
                new PixelCoordinates(screenBounds.Width - width, height), transformationsProvider, chartSymbolWrapper);
        }

        return CreateDrawingModel(drawing,
            transformationsProvider.GetPixelCoordinates(new Point(drawing.StartPoint.Price, drawing.StartPoint.DateTime)),
            transformationsProvider.GetPixelCoordinates(new Point(drawing.EndPoint.Price, drawing.EndPoint.DateTime)),
            transformationsProvider, chartSymbolWrapper);
    }

    /// <summary>
    /// Positions come from the original's points, set off by the duplicate offset; the model carries
    /// the new drawing's id.
    /// </summary>
    public override IFibonacciRetracementRenderingModel CreateRenderingModelForDuplicatedDrawing(
        IUIThreadFibonacciRetracement newUIThreadDrawing, IUIThreadFibonacciRetracement originalUIThreadDrawing, Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper) =>
        _duplicateTwoPointsRenderingModelService.Duplicate(transformationsProvider,
            originalUIThreadDrawing.StartPoint, originalUIThreadDrawing.EndPoint,
            (startPixelCoordinates, endPixelCoordinates) =>
                CreateDrawingModel(newUIThreadDrawing, startPixelCoordinates, endPixelCoordinates, transformationsProvider, chartSymbolWrapper));

    /// <summary>
    /// Refreshes the pivot's style, the levels (rebuilt from the drawing's levels), the shading and
    /// the lock; pixel positions of the pivot are set by MoveShape and HandleTransformationChanges.
    /// </summary>
    public override void UpdateRenderingModel(IFibonacciRetracementRenderingModel renderingModel, IUIThreadFibonacciRetracement uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        _threePointsLineInteractionStrategy.UpdateRenderingModel(renderingModel.PivotLineModel, false,
            _lineParametersFactory.CreateFromDrawing(uiThreadDrawing));
        _levelsService.UpdateRenderingModel(renderingModel, uiThreadDrawing, uiThreadTransformationsProvider);
        renderingModel.OpacityPercent = uiThreadDrawing.OpacityPercent;
        renderingModel.IsLocked = uiThreadDrawing.IsLocked;
    }

    /// <summary>
    /// Writes the pivot's pixel ends back to the drawing's existing points as prices and times.
    /// </summary>
    public override void UpdateDrawingPoints(IFibonacciRetracementRenderingModel renderingModel, IUIThreadFibonacciRetracement uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        IPoint start = uiThreadTransformationsProvider.GetPoint(renderingModel.PivotLineModel.LineShape.StartPixelCoordinates);
        IPoint end = uiThreadTransformationsProvider.GetPoint(renderingModel.PivotLineModel.LineShape.EndPixelCoordinates);

        uiThreadDrawing.StartPoint.Price = start.Price;
        uiThreadDrawing.StartPoint.DateTime = start.DateTime;
        uiThreadDrawing.EndPoint.Price = end.Price;
        uiThreadDrawing.EndPoint.DateTime = end.DateTime;
    }

    public override void MoveShape(IFibonacciRetracementRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        _threePointsLineInteractionStrategy.MoveShape(renderingModel.PivotLineModel, shape, newCenterCoordinates);
        _levelsService.AdjustLevels(renderingModel, transformationsProvider);
    }

    public override void HandleTransformationChanges(IFibonacciRetracementRenderingModel renderingModel, IUIThreadFibonacciRetracement uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        _threePointsLineInteractionStrategy.HandleTransformationChanges(renderingModel.PivotLineModel,
            uiThreadDrawing.StartPoint, uiThreadDrawing.EndPoint, transformationsProvider);
        _levelsService.AdjustLevels(renderingModel, transformationsProvider);
    }

    /// <summary>
    /// The level labels carry prices in the symbol's digits, so they are written again.
    /// </summary>
    public override void HandleSymbolChanges(IFibonacciRetracementRenderingModel renderingModel, IUIThreadFibonacciRetracement uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds) =>
        _levelsService.AdjustLevels(renderingModel, transformationsProvider);

    /// <summary>
    /// Only the pivot line and its handles can be tapped; the levels cannot.
    /// </summary>
    public override IShape? GetTappedShape(IFibonacciRetracementRenderingModel renderingModel, PixelCoordinates pixelCoordinates)
    {
        if (!renderingModel.TapBounds.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return null;

        return _threePointsLineInteractionStrategy.GetTappedShape(renderingModel.PivotLineModel, pixelCoordinates);
    }

    private IFibonacciRetracementRenderingModel CreateDrawingModel(IUIThreadFibonacciRetracement drawing, PixelCoordinates startCoordinates,
        PixelCoordinates endCoordinates, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        var pivotLineModel = _threePointsLineInteractionStrategy.CreateRenderingModel(startCoordinates, endCoordinates);
        var renderingModel = new FibonacciRetracementRenderingModel(drawing.DrawingId, pivotLineModel, chartSymbolWrapper);
        _levelsService.UpdateRenderingModel(renderingModel, drawing, transformationsProvider);
        return renderingModel;
    }
}
