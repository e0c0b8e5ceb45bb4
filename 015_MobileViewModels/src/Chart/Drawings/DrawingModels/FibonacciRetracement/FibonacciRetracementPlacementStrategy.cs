/*
 * Places a new Fibonacci retracement through the shared Fibonacci placement base, which moves the
 * pivot line and chooses the beam selection. This class supplies the retracement model, wraps the
 * selection as a retracement selection, and re-adjusts the levels with the current transformations
 * after moves. The model gets its levels and the symbol wrapper as soon as it is created.
 */
using Core.Container;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciRetracement;

/// <summary>
/// Two-point placement of the pivot line, as for a beam: PlacePointA moves the whole line, PlacePointB
/// its end, then Finished. The levels follow the pivot on every move.
/// </summary>
[Export(typeof(IFibonacciRetracementPlacementStrategy))]
public class FibonacciRetracementPlacementStrategy :
    FibonacciPlacementStrategyBase<IUIThreadFibonacciRetracement, IFibonacciRetracementRenderingModel>,
    IFibonacciRetracementPlacementStrategy
{
    /// <summary>
    /// Shared with the interaction strategy, so a placed retracement and an edited one get their
    /// levels from the same service.
    /// </summary>
    private readonly IFibonacciLevelsService _levelsService;

    /// <summary>
    /// Only the line strategy goes to the base.
    /// </summary>
    public FibonacciRetracementPlacementStrategy(IFibonacciLevelsService levelsService,
        IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy)
        : base(threePointsLineInteractionStrategy)
    {
        _levelsService = levelsService;
    }

    protected override IFibonacciRetracementRenderingModel CreateRenderingModel(IUIThreadFibonacciRetracement drawing,
        IThreePointsLineModel pivotLineModel, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper)
    {
        // Built in the same way as in the interaction strategy, with the symbol wrapper included.
        var renderingModel = new FibonacciRetracementRenderingModel(drawing.DrawingId, pivotLineModel, chartSymbolWrapper);
        // The levels are filled at once, so the first frame of placement already shows them.
        _levelsService.UpdateRenderingModel(renderingModel, drawing, transformationsProvider);
        return renderingModel;
    }

    /// <summary>
    /// Turns the beam shape the base selects into a retracement selection.
    /// </summary>
    protected override SelectedShape CreateSelectedShape(BeamSelectedShape shape) => new SelectedFibonacciRetracement(shape);

    /// <summary>
    /// The transformations are passed on, unlike for the fan.
    /// </summary>
    protected override void AdjustLevels(IFibonacciRetracementRenderingModel renderingModel,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds) =>
        _levelsService.AdjustLevels(renderingModel, transformationsProvider);
}
