/*
 * Handles placement of a vertical line, which needs no gestures. The prototype is built at the
 * horizontal middle of the screen bounds, spanning top to bottom, selected and already in the
 * Finished state. MoveCurrentPoint and PlaceCurrentPoint never change the model; they only log a
 * developer error if the state is anything other than Finished. IsDrawingFinished is therefore
 * true as soon as the prototype exists. The export is per dependency, so each resolution gets its
 * own instance.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.VerticalLine;

/// <summary>
/// A vertical line needs one point, and its prototype is created already placed. Move and place
/// calls therefore only report an unexpected state.
/// </summary>
[Export(InstanceKind.PerDependency, contract: typeof(IVerticalLinePlacementStrategy))]
public class VerticalLinePlacementStrategy : DrawingPlacementStrategyBase<IUIThreadVerticalLine, VerticalLineRenderingModel>, IVerticalLinePlacementStrategy
{
    /// <summary>
    /// Static, so one logger serves every instance of this per-dependency strategy.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(VerticalLinePlacementStrategy));

    /// <summary>
    /// Passed to each line model so it can test taps on the line.
    /// </summary>
    private readonly IIsLineTappedService _isLineTappedService;

    public VerticalLinePlacementStrategy(IIsLineTappedService isLineTappedService)
    {
        _isLineTappedService = isLineTappedService;
    }

    protected override VerticalLineRenderingModel CreatePrototypeRenderingModel(IUIThreadVerticalLine drawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        // Starts at half the screen width and spans the full screen height.
        var x = (screenBounds.Left + screenBounds.Right) / 2;
        var renderingModel = new VerticalLineRenderingModel(drawing.DrawingId, x, screenBounds.Top, screenBounds.Bottom, _isLineTappedService);
        // Selected on creation so the new line shows as the active drawing.
        renderingModel.Select(new SelectedVerticalLine());
        // Set to Finished immediately because the single point is already placed when the line is
        // created.
        renderingModel.PlacementState = OnePointPlacementState.Finished;
        return renderingModel;
    }

    protected override void MoveCurrentPoint(VerticalLineRenderingModel renderingModel, PixelCoordinates newCenterCoordinates, IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        // Even in an unexpected state nothing is moved; the check only reports the problem.
        if (renderingModel.PlacementState != OnePointPlacementState.Finished)
        {
            _logger.DevError($"Invalid placement state '{renderingModel.PlacementState}'");
        }
    }

    protected override void PlaceCurrentPoint(VerticalLineRenderingModel renderingModel)
    {
        if (renderingModel.PlacementState != OnePointPlacementState.Finished)
        {
            // As with moves, placing changes nothing and only logs when the state is not Finished.
            _logger.DevError($"Invalid placement state '{renderingModel.PlacementState}'");
        }
    }

    protected override bool IsDrawingFinished(VerticalLineRenderingModel renderingModel)
    {
        // True for every prototype this strategy creates, because each starts in Finished.
        return renderingModel.PlacementState == OnePointPlacementState.Finished;
    }
}
