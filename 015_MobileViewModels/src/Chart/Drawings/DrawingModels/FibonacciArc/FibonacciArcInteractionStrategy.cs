/*
 * Supplies the three arc-specific hooks of FibonacciInteractionStrategyBase: building a model
 * around a pivot line that the base has already built, rebuilding the levels from the drawing, and
 * repositioning them. The arc levels service needs no screen bounds, transformations or symbol, so
 * this class drops those arguments.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;

/// <summary>
/// Arc behaviour on top of the shared three-point pivot line: the line geometry goes to the
/// three-points strategy and the arcs to the Fibonacci arc levels service, which places them again
/// after every change of the pivot.
/// </summary>
[Export(typeof(IFibonacciArcInteractionStrategy))]
public sealed class FibonacciArcInteractionStrategy : FibonacciInteractionStrategyBase<
    IFibonacciArcRenderingModel, IUIThreadFibonacciArc>, IFibonacciArcInteractionStrategy
{
    /// <summary>
    /// Also used by the arc placement strategy, so arcs are built the same way during placement and
    /// interaction.
    /// </summary>
    private readonly IFibonacciArcLevelsService _levelsService;

    /// <summary>
    /// The base receives the drawing type, the three-point line strategy that handles the pivot,
    /// and the shared line and duplication services.
    /// </summary>
    public FibonacciArcInteractionStrategy(
        IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy,
        IFibonacciArcLevelsService levelsService,
        ILineParametersFactory lineParametersFactory,
        IDuplicateTwoPointsRenderingModelService duplicateTwoPointsRenderingModelService)
        : base(UIThreadDrawingType.FibonacciArc, threePointsLineInteractionStrategy, lineParametersFactory,
            duplicateTwoPointsRenderingModelService)
    {
        _levelsService = levelsService;
    }

    /// <summary>
    /// Same construction as in FibonacciArcPlacementStrategy: the model wraps the given pivot line
    /// under the drawing's id.
    /// </summary>
    protected override IFibonacciArcRenderingModel CreateRenderingModel(IUIThreadFibonacciArc drawing,
        IThreePointsLineModel pivotLineModel, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper)
    {
        var renderingModel = new FibonacciArcRenderingModel(drawing.DrawingId, pivotLineModel);
        // Levels are filled before the model is returned, so callers get a model that already has
        // its arcs.
        _levelsService.UpdateRenderingModel(renderingModel, drawing);
        return renderingModel;
    }

    /// <summary>
    /// Every update rebuilds the levels from the drawing, exactly as at creation. Transformations
    /// and bounds are ignored.
    /// </summary>
    protected override void UpdateLevels(IFibonacciArcRenderingModel renderingModel, IUIThreadFibonacciArc uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        _levelsService.UpdateRenderingModel(renderingModel, uiThreadDrawing);
    }

    /// <summary>
    /// Repositions the existing arcs from the model's current pivot without consulting the drawing.
    /// </summary>
    protected override void AdjustLevels(IFibonacciArcRenderingModel renderingModel,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds) =>
        _levelsService.AdjustLevels(renderingModel);
}
