/*
 * Places a new Fibonacci fan by letting the shared Fibonacci placement base position the pivot
 * line. This class supplies only three things: the fan model, the fan selection type and the level
 * adjustment. Every created model gets its fan lines from the drawing at once. After each move,
 * the base calls AdjustLevels so the lines follow the pivot.
 */
using Core.Container;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciFan;

/// <summary>
/// Two-point placement of the pivot line, as for a beam: PlacePointA moves the whole line, PlacePointB
/// its end, then Finished. The levels follow the pivot on every move.
/// </summary>
[Export(typeof(IFibonacciFanPlacementStrategy))]
public class FibonacciFanPlacementStrategy :
    FibonacciPlacementStrategyBase<IUIThreadFibonacciFan, FibonacciFanRenderingModel>,
    IFibonacciFanPlacementStrategy
{
    /// <summary>
    /// The same fan levels service the interaction strategy uses, so a placed fan and an edited fan
    /// get their lines the same way.
    /// </summary>
    private readonly IFibonacciFanLevelsService _levelsService;

    /// <summary>
    /// Only the line strategy goes to the base, which drives the pivot line during placement.
    /// </summary>
    public FibonacciFanPlacementStrategy(IFibonacciFanLevelsService levelsService,
        IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy)
        : base(threePointsLineInteractionStrategy)
    {
        _levelsService = levelsService;
    }

    protected override FibonacciFanRenderingModel CreateRenderingModel(IUIThreadFibonacciFan drawing,
        IThreePointsLineModel pivotLineModel, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper)
    {
        // Built the same way as in the interaction strategy, so a fan looks the same while placed
        // and after.
        var renderingModel = new FibonacciFanRenderingModel(drawing.DrawingId, pivotLineModel);
        _levelsService.UpdateRenderingModel(renderingModel, drawing);
        return renderingModel;
    }

    /// <summary>
    /// Wraps the beam selection the base picks, so the selection carries the fan type.
    /// </summary>
    protected override SelectedShape CreateSelectedShape(BeamSelectedShape shape) => new SelectedFibonacciFan(shape);

    /// <summary>
    /// The transformations provider and bounds are not passed on; only the model is.
    /// </summary>
    protected override void AdjustLevels(FibonacciFanRenderingModel renderingModel,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds) =>
        _levelsService.AdjustLevels(renderingModel);
}
