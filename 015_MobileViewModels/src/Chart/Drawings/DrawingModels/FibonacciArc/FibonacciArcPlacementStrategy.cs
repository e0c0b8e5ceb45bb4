/*
 * Gives the Fibonacci placement base its arc-specific parts. These are building the model around
 * the pivot line, wrapping the pivot's beam selection in the arc selection type, and repositioning
 * the arcs through the arc levels service. The base owns the placement steps and the pivot line
 * through the three-point line strategy.
 */
using Core.Container;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;

/// <summary>
/// Two-point placement of the pivot line, as for a beam: PlacePointA moves the whole line, PlacePointB
/// its end, then Finished. The levels follow the pivot on every move.
/// </summary>
[Export(typeof(IFibonacciArcPlacementStrategy))]
public class FibonacciArcPlacementStrategy :
    FibonacciPlacementStrategyBase<IUIThreadFibonacciArc, IFibonacciArcRenderingModel>,
    IFibonacciArcPlacementStrategy
{
    /// <summary>
    /// The same levels service as the arc interaction strategy, so arcs placed here match arcs
    /// edited later.
    /// </summary>
    private readonly IFibonacciArcLevelsService _levelsService;

    public FibonacciArcPlacementStrategy(IFibonacciArcLevelsService levelsService,
        IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy)
        : base(threePointsLineInteractionStrategy)
    {
        _levelsService = levelsService;
    }

    /// <summary>
    /// The arcs are filled from the drawing before the model is returned, so the first move already
    /// has levels to adjust.
    /// </summary>
    protected override IFibonacciArcRenderingModel CreateRenderingModel(IUIThreadFibonacciArc drawing,
        IThreePointsLineModel pivotLineModel, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper)
    {
        var renderingModel = new FibonacciArcRenderingModel(drawing.DrawingId, pivotLineModel);
        _levelsService.UpdateRenderingModel(renderingModel, drawing);
        return renderingModel;
    }

    /// <summary>
    /// The base works with beam selections of the pivot line, and this wraps one in the arc's own
    /// selection type.
    /// </summary>
    protected override SelectedShape CreateSelectedShape(BeamSelectedShape shape) => new SelectedFibonacciArc(shape);

    /// <summary>
    /// Called when the pivot moves; only the model is needed, so transformations and bounds are
    /// dropped.
    /// </summary>
    protected override void AdjustLevels(IFibonacciArcRenderingModel renderingModel,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds) =>
        _levelsService.AdjustLevels(renderingModel);
}
