using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

/// <summary>
/// A risk/reward drawing is placed by its entry, one point: the prototype is the interaction strategy's new drawing
/// (its entry at the panel's centre, its lines at the distance of a valid size), already finished, so a tap places
/// it; until then a drag moves the whole drawing by its entry.
/// </summary>
[Export(InstanceKind.PerDependency, contract: typeof(IRiskRewardPlacementStrategy))]
public class RiskRewardPlacementStrategy : DrawingPlacementStrategyBase<IUIThreadRiskReward, IRiskRewardRenderingModel>, IRiskRewardPlacementStrategy
{
    private readonly IRiskRewardInteractionStrategy _interactionStrategy;
    private readonly ISetPixelCoordinatesForRiskRewardService _setPixelCoordinatesService;

    public RiskRewardPlacementStrategy(IRiskRewardInteractionStrategy interactionStrategy,
        ISetPixelCoordinatesForRiskRewardService setPixelCoordinatesService)
    {
        _interactionStrategy = interactionStrategy;
        _setPixelCoordinatesService = setPixelCoordinatesService;
    }

    protected override IRiskRewardRenderingModel CreatePrototypeRenderingModel(IUIThreadRiskReward drawing, Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        var renderingModel = (IRiskRewardRenderingModel)_interactionStrategy.CreateRenderingModel(drawing, screenBounds, transformationsProvider,
            chartSymbolWrapper);
        // The entry is the point being placed.
        renderingModel.A1DotShape.IsSelected = true;
        renderingModel.PlacementState = OnePointPlacementState.Finished;
        return renderingModel;
    }

    /// <summary>
    /// The whole drawing follows its entry.
    /// </summary>
    protected override void MoveCurrentPoint(IRiskRewardRenderingModel renderingModel, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        var delta = newCenterCoordinates - renderingModel.A1DotShape.PixelCoordinates;
        _setPixelCoordinatesService.SetPixelCoordinates(renderingModel, renderingModel.ADotShape.PixelCoordinates + delta,
            newCenterCoordinates, renderingModel.BDotShape.PixelCoordinates + delta, renderingModel.C1DotShape.PixelCoordinates + delta);
    }

    protected override void PlaceCurrentPoint(IRiskRewardRenderingModel renderingModel)
    {
        // An unexpected state is only logged.
        if (renderingModel.PlacementState != OnePointPlacementState.Finished)
        {
            _logger.DevError($"Invalid placement state '{renderingModel.PlacementState}'");
        }

        renderingModel.A1DotShape.IsSelected = false;
    }

    protected override bool IsDrawingFinished(IRiskRewardRenderingModel renderingModel) =>
        renderingModel.PlacementState == OnePointPlacementState.Finished;

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(RiskRewardPlacementStrategy));
}
