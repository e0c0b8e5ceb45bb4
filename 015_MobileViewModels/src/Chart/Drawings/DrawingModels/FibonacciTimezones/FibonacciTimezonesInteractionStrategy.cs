/*
 * Handles interaction with existing Fibonacci time zones on top of the shared pivot line base. The
 * time zones levels service gets the screen bounds rather than the transformations provider when
 * it fills or adjusts the levels. So the time zones are laid out against the visible area.
 * Creating the model and updating from the drawing both fully refill the levels, while
 * AdjustLevels only re-positions them.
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

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;

/// <summary>
/// Time zones behaviour on top of the shared three-point pivot line: the line geometry goes to the
/// three-points strategy and the levels to the Fibonacci time zones levels service, which places them again
/// after every change of the pivot.
/// </summary>
[Export(typeof(IFibonacciTimezonesInteractionStrategy))]
public sealed class FibonacciTimezonesInteractionStrategy : FibonacciInteractionStrategyBase<
    FibonacciTimezonesRenderingModel, IUIThreadFibonacciTimezones>, IFibonacciTimezonesInteractionStrategy
{
    /// <summary>
    /// The only service here that takes screen bounds; the transformations provider is never passed
    /// to it.
    /// </summary>
    private readonly IFibonacciTimezonesLevelsService _levelsService;

    public FibonacciTimezonesInteractionStrategy(
        IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy,
        IFibonacciTimezonesLevelsService levelsService,
        ILineParametersFactory lineParametersFactory,
        IDuplicateTwoPointsRenderingModelService duplicateTwoPointsRenderingModelService)
        : base(UIThreadDrawingType.FibonacciTimezones, threePointsLineInteractionStrategy, lineParametersFactory,
            duplicateTwoPointsRenderingModelService)
    {
        _levelsService = levelsService;
    }

    protected override FibonacciTimezonesRenderingModel CreateRenderingModel(IUIThreadFibonacciTimezones drawing,
        IThreePointsLineModel pivotLineModel, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper)
    {
        // The model takes only the identifier and the pivot line, with no symbol wrapper.
        var renderingModel = new FibonacciTimezonesRenderingModel(drawing.DrawingId, pivotLineModel);
        // Fills the levels against the current screen bounds, so a later change of screen size
        // needs AdjustLevels to run again.
        _levelsService.UpdateRenderingModel(renderingModel, drawing, screenBounds);
        return renderingModel;
    }

    protected override void UpdateLevels(FibonacciTimezonesRenderingModel renderingModel, IUIThreadFibonacciTimezones uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        // Refills the levels from the drawing's current settings within the given bounds.
        _levelsService.UpdateRenderingModel(renderingModel, uiThreadDrawing, screenBounds);
    }

    /// <summary>
    /// Re-positions the levels within the bounds after the pivot moves.
    /// </summary>
    protected override void AdjustLevels(FibonacciTimezonesRenderingModel renderingModel,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds) =>
        _levelsService.AdjustLevels(renderingModel, screenBounds);
}
