/*
 * Placement strategy for plain beams: it creates the starting model that the shared beam placement
 * flow then drags and fixes point by point.
 */
using Core.Container;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

[Export(typeof(IBeamDrawingPlacementStrategy))]
public class BeamDrawingPlacementStrategy : BeamDrawingPlacementStrategyBase<IUIThreadBeam, IBeamRenderingModel>,
    IBeamDrawingPlacementStrategy
{
    private readonly IBeamAngleService _angleService;
    private readonly IThreePointsLineInteractionStrategy _threePointsLineInteractionStrategy;

    public BeamDrawingPlacementStrategy(
        IBeamAngleService angleService, IThreePointsLineInteractionStrategy threePointsLineInteractionStrategy)
        : base(angleService, threePointsLineInteractionStrategy)
    {
        _angleService = angleService;
        _threePointsLineInteractionStrategy = threePointsLineInteractionStrategy;
    }

    protected override IBeamRenderingModel CreateRenderingModel(IUIThreadBeam drawing,
        PixelCoordinates startPointCoordinates)
    {
        // Start and end are the same point, so the model starts as a zero-length line with its
        // angle label computed from identical coordinates.
        var textShape = _angleService.CreateTextShape(startPointCoordinates, startPointCoordinates, drawing);
        var lineModel = _threePointsLineInteractionStrategy.CreateRenderingModel(startPointCoordinates,
            startPointCoordinates);

        return new BeamRenderingModel(drawing.DrawingId, drawing.DrawingType, textShape, lineModel);
    }
}
