/*
 * Places a new horizontal line in a single step. The prototype model is created already in the
 * Finished state, at half the screen height, with its central dot selected. The base placement
 * flow therefore has no point to collect. MoveCurrentPoint and PlaceCurrentPoint change nothing
 * and only log a dev error if a model reaches them in another state. IsDrawingFinished reads the
 * same state.
 */
using Mobile.Domain.Geometry;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.HorizontalLine;

[Export(InstanceKind.PerDependency, contract: typeof(IHorizontalLinePlacementStrategy))]
public class HorizontalLinePlacementStrategy : DrawingPlacementStrategyBase<IUIThreadHorizontalLine, IHorizontalLineRenderingModel>, IHorizontalLinePlacementStrategy
{
    private readonly IIsLineTappedService _isLineTappedService;

    public HorizontalLinePlacementStrategy(IIsLineTappedService isLineTappedService)
    {
        _isLineTappedService = isLineTappedService;
    }

    protected override IHorizontalLineRenderingModel CreatePrototypeRenderingModel(IUIThreadHorizontalLine drawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        // Half the bounds height, measured from zero rather than from Top. For example, Height 600
        // gives y 300.
        var y = screenBounds.Height / 2;
        var renderingModel = new HorizontalLineRenderingModel(drawing.DrawingId, y, screenBounds.Left, screenBounds.Right, _isLineTappedService);
        // Selecting with SelectedHorizontalLine makes the central dot the model's selected shape.
        renderingModel.Select(new SelectedHorizontalLine());
        // Finished is also the model's default; setting it here states that a horizontal line
        // needs no further placement points.
        renderingModel.PlacementState = OnePointPlacementState.Finished;
        return renderingModel;
    }

    protected override void MoveCurrentPoint(IHorizontalLineRenderingModel renderingModel, PixelCoordinates newCenterCoordinates, IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        // A horizontal line has no point to move during placement, so only an unexpected state is
        // reported.
        if (renderingModel.PlacementState != OnePointPlacementState.Finished)
        {
            _logger.DevError($"Invalid placement state '{renderingModel.PlacementState}'");
        }
    }
    
    protected override void PlaceCurrentPoint(IHorizontalLineRenderingModel renderingModel)
    {
        if (renderingModel.PlacementState != OnePointPlacementState.Finished)
        {
            _logger.DevError($"Invalid placement state '{renderingModel.PlacementState}'");
        }
    }
    
    protected override bool IsDrawingFinished(IHorizontalLineRenderingModel renderingModel)
    {
        return renderingModel.PlacementState == OnePointPlacementState.Finished;
    }
    
    /// <summary>
    /// One static logger is shared by all instances of this strategy.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(HorizontalLinePlacementStrategy));
}
