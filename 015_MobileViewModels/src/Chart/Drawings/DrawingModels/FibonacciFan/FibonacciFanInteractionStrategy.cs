/*
 * Handles interaction with an existing Fibonacci fan. The shared base does the pivot line work
 * through the three-points line strategy. This class only builds the fan model and hands fan-line
 * work to the fan levels service. UpdateLevels rebuilds the lines from the drawing, and
 * AdjustLevels re-positions them from the model alone. Neither call passes on the transformations
 * provider or the screen bounds it receives.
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

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciFan;

/// <summary>
/// Fan behaviour on top of the shared three-point pivot line: the line geometry goes to the
/// three-points strategy and the fan lines to the Fibonacci fan levels service, which places them again
/// after every change of the pivot.
/// </summary>
[Export(typeof(IFibonacciFanInteractionStrategy))]
public sealed class FibonacciFanInteractionStrategy : FibonacciInteractionStrategyBase<
    FibonacciFanRenderingModel, IUIThreadFibonacciFan>, IFibonacciFanInteractionStrategy
{
    /// <summary>
    /// The only service that touches the fan lines; the base class never sees it.
    /// </summary>
    private readonly IFibonacciFanLevelsService _levelsService;

    public FibonacciFanInteractionStrategy(
        IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy,
        IFibonacciFanLevelsService levelsService,
        ILineParametersFactory lineParametersFactory,
        IDuplicateTwoPointsRenderingModelService duplicateTwoPointsRenderingModelService)
        : base(UIThreadDrawingType.FibonacciFan, threePointsLineInteractionStrategy, lineParametersFactory,
            duplicateTwoPointsRenderingModelService)
    {
        _levelsService = levelsService;
    }

    protected override FibonacciFanRenderingModel CreateRenderingModel(IUIThreadFibonacciFan drawing,
        IThreePointsLineModel pivotLineModel, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper)
    {
        // The model wraps the pivot line model built by the base, so moving the line also moves
        // the fan's anchor.
        var renderingModel = new FibonacciFanRenderingModel(drawing.DrawingId, pivotLineModel);
        // The fan lines are filled before the model is returned, so it never appears without them.
        _levelsService.UpdateRenderingModel(renderingModel, drawing);
        return renderingModel;
    }

    protected override void UpdateLevels(FibonacciFanRenderingModel renderingModel, IUIThreadFibonacciFan uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        // Fills the levels again from the drawing's current settings, rather than only moving the
        // existing ones.
        _levelsService.UpdateRenderingModel(renderingModel, uiThreadDrawing);
    }

    /// <summary>
    /// Only the model is passed on, so the fan lines are placed from the pivot's pixel positions
    /// alone.
    /// </summary>
    protected override void AdjustLevels(FibonacciFanRenderingModel renderingModel,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds) =>
        _levelsService.AdjustLevels(renderingModel);
}
