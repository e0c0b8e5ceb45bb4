/*
 * Handles interaction with an existing Fibonacci retracement on top of the shared pivot line base.
 * Creating the model and updating it both fill the levels through the Fibonacci levels service,
 * using the transformations provider. Updating from the drawing also copies its opacity.
 * AdjustLevels handles pivot moves, and HandleSymbolChanges calls the same service method again.
 * So a change of symbol gets the same treatment as a pivot move.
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

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciRetracement;

/// <summary>
/// Retracement behaviour on top of the shared three-point pivot line: the line geometry goes to the
/// three-points strategy and the levels to the Fibonacci levels service, which places them again
/// after every change of the pivot.
/// </summary>
[Export(typeof(IFibonacciRetracementInteractionStrategy))]
public sealed class FibonacciRetracementInteractionStrategy : FibonacciInteractionStrategyBase<
    IFibonacciRetracementRenderingModel, IUIThreadFibonacciRetracement>, IFibonacciRetracementInteractionStrategy
{
    /// <summary>
    /// Unlike the fan and time zone services, this service takes the transformations provider on
    /// both calls.
    /// </summary>
    private readonly IFibonacciLevelsService _levelsService;

    public FibonacciRetracementInteractionStrategy(
        IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy,
        IFibonacciLevelsService levelsService,
        ILineParametersFactory lineParametersFactory,
        IDuplicateTwoPointsRenderingModelService duplicateTwoPointsRenderingModelService)
        : base(UIThreadDrawingType.FibonacciRetracement, threePointsLineInteractionStrategy, lineParametersFactory,
            duplicateTwoPointsRenderingModelService)
    {
        _levelsService = levelsService;
    }

    protected override IFibonacciRetracementRenderingModel CreateRenderingModel(IUIThreadFibonacciRetracement drawing,
        IThreePointsLineModel pivotLineModel, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper)
    {
        // Unlike the fan model, this model gets the chart symbol wrapper, which the level labels
        // can use for prices.
        var renderingModel = new FibonacciRetracementRenderingModel(drawing.DrawingId, pivotLineModel, chartSymbolWrapper);
        // Fills the levels before the model is returned, using the current transformations.
        _levelsService.UpdateRenderingModel(renderingModel, drawing, transformationsProvider);
        return renderingModel;
    }

    protected override void UpdateLevels(IFibonacciRetracementRenderingModel renderingModel, IUIThreadFibonacciRetracement uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        // The levels are rebuilt from the drawing first, and then the drawing's opacity is copied
        // onto the model.
        _levelsService.UpdateRenderingModel(renderingModel, uiThreadDrawing, transformationsProvider);
        // Among the strategies here, only the retracement copies opacity in UpdateLevels. Without
        // this line, a change of opacity would not reach the model.
        renderingModel.OpacityPercent = uiThreadDrawing.OpacityPercent;
    }

    /// <summary>
    /// Only the model and the transformations are passed on; the screen bounds are not.
    /// </summary>
    protected override void AdjustLevels(IFibonacciRetracementRenderingModel renderingModel,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds) =>
        _levelsService.AdjustLevels(renderingModel, transformationsProvider);

    /// <summary>
    /// The level labels carry prices in the symbol's digits, so they are written again.
    /// </summary>
    public override void HandleSymbolChanges(IFibonacciRetracementRenderingModel renderingModel, IUIThreadFibonacciRetracement uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds) =>
        _levelsService.AdjustLevels(renderingModel, transformationsProvider);
}
