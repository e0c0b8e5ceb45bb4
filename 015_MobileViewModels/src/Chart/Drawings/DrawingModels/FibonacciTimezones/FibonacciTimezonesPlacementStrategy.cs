/*
 * Places new Fibonacci time zones through the shared Fibonacci placement base. This class supplies
 * the time zones model, the time zones selection wrapper and the level adjustment. The level
 * adjustment works against the screen bounds rather than the transformations. The levels are
 * filled from the drawing at creation and follow the pivot after every move.
 */
using Core.Container;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;

/// <summary>
/// Two-point placement of the pivot line, as for a beam: PlacePointA moves the whole line, PlacePointB
/// its end, then Finished. The levels follow the pivot on every move.
/// </summary>
[Export(typeof(IFibonacciTimezonesPlacementStrategy))]
public class FibonacciTimezonesPlacementStrategy :
    FibonacciPlacementStrategyBase<IUIThreadFibonacciTimezones, FibonacciTimezonesRenderingModel>,
    IFibonacciTimezonesPlacementStrategy
{
    /// <summary>
    /// Shared with the interaction strategy, so the zones are laid out the same way during
    /// placement and after.
    /// </summary>
    private readonly IFibonacciTimezonesLevelsService _levelsService;

    public FibonacciTimezonesPlacementStrategy(IFibonacciTimezonesLevelsService levelsService,
        IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy)
        : base(threePointsLineInteractionStrategy)
    {
        _levelsService = levelsService;
    }

    protected override FibonacciTimezonesRenderingModel CreateRenderingModel(IUIThreadFibonacciTimezones drawing,
        IThreePointsLineModel pivotLineModel, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper)
    {
        // Built exactly as in the interaction strategy.
        var renderingModel = new FibonacciTimezonesRenderingModel(drawing.DrawingId, pivotLineModel);
        // The screen bounds limit where the levels are placed from the very first frame.
        _levelsService.UpdateRenderingModel(renderingModel, drawing, screenBounds);
        return renderingModel;
    }

    /// <summary>
    /// Turns the beam shape the base selects into a time zones selection.
    /// </summary>
    protected override SelectedShape CreateSelectedShape(BeamSelectedShape shape) => new SelectedFibonacciTimezones(shape);

    /// <summary>
    /// Passes the screen bounds; the transformations provider is not used.
    /// </summary>
    protected override void AdjustLevels(FibonacciTimezonesRenderingModel renderingModel,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds) =>
        _levelsService.AdjustLevels(renderingModel, screenBounds);
}
