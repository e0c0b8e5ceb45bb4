using Core.Tools.System;
using Mobile.Domain.Chart;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings.Rectangle;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

/// <summary>
/// The reward and risk zones of a risk/reward drawing, their bubbles and its handles. The zone above the entry line
/// is the reward one for a buy and the risk one for a sell: the frames are built in that order, which
/// SetPixelCoordinatesForRiskRewardService keeps. No selection kind names a part of it, so the selected shape is
/// the one the chart picked (or the entry while it is placed).
/// </summary>
public sealed class RiskRewardRenderingModel : IRiskRewardRenderingModel
{
    public RiskRewardRenderingModel(string instanceId, bool isRewardOnTop, IChartSymbolWrapper chartSymbolWrapper,
        ITappedInRectangleBorderService tappedInRectangleBorderService)
    {
        InstanceId = instanceId;
        ChartSymbolWrapper = chartSymbolWrapper;
        RewardFrameShape = new RectangleFrameShape(new PixelCoordinates(0, isRewardOnTop ? 0 : 1), default,
            ShapeMovingInteractionKind.MoveVerticallyAndHorizontally, tappedInRectangleBorderService, LineParameters.Default, FillParameters.Default);
        RiskFrameShape = new RectangleFrameShape(new PixelCoordinates(0, isRewardOnTop ? 1 : 0), default,
            ShapeMovingInteractionKind.MoveVerticallyAndHorizontally, tappedInRectangleBorderService, LineParameters.Default, FillParameters.Default);
        RewardBubbleShape = new BubbleShape(default, false, default);
        RiskBubbleShape = new BubbleShape(default, false, default);
        ADotShape = new DotShape(ShapeMovingInteractionKind.MoveVertically);
        A1DotShape = new DotShape(ShapeMovingInteractionKind.MoveVerticallyAndHorizontally);
        BDotShape = new DotShape(ShapeMovingInteractionKind.MoveVertically);
        CDotShape = new DotShape(ShapeMovingInteractionKind.MoveHorizontally);
        C1DotShape = new DotShape(ShapeMovingInteractionKind.MoveHorizontally);
    }

    public string InstanceId { get; }
    public bool IsLocked { get; set; }
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.RiskReward;

    /// <summary>
    /// From the top-left handle A to the bottom-right one C.
    /// </summary>
    public Bounds RenderingBounds => Bounds.CreateByRectCoordinates(
        Math.Min(ADotShape.PixelCoordinates.X, CDotShape.PixelCoordinates.X), Math.Min(ADotShape.PixelCoordinates.Y, CDotShape.PixelCoordinates.Y),
        Math.Max(ADotShape.PixelCoordinates.X, CDotShape.PixelCoordinates.X), Math.Max(ADotShape.PixelCoordinates.Y, CDotShape.PixelCoordinates.Y));

    public Bounds TapBounds => RenderingBounds;

    public IRectangleFrameShape RewardFrameShape { get; }
    public IRectangleFrameShape RiskFrameShape { get; }
    public IBubbleShape RewardBubbleShape { get; }
    public IBubbleShape RiskBubbleShape { get; }
    public IDotShape ADotShape { get; }
    public IDotShape A1DotShape { get; }
    public IDotShape BDotShape { get; }
    public IDotShape CDotShape { get; }
    public IDotShape C1DotShape { get; }
    public RiskRewardMovingLineType InvalidSizeMovingLineType { get; set; }
    public Argb DominantColor => RewardFrameShape.LineParameters.Argb;
    public decimal Size { get; set; }
    public bool IsReadyForRendering { get; set; }
    public RiskRewardValidSizeYCoordinates ValidSizeYCoordinates { get; set; }
    public double MinStepFromMiddleLine { get; set; }
    public OnePointPlacementState PlacementState { get; set; } = OnePointPlacementState.Finished;
    public IChartSymbolWrapper ChartSymbolWrapper { get; }

    public IShape? SelectedShape => Shapes.FirstOrDefault(shape => shape.IsSelected);

    /// <summary>
    /// No selection kind names a part of a risk/reward drawing, so any selection from the drawing clears it.
    /// </summary>
    public void Select(SelectedShape selectedShape)
    {
        foreach (var shape in Shapes)
        {
            shape.IsSelected = false;
        }
    }

    private IEnumerable<IShape> Shapes => [ADotShape, A1DotShape, BDotShape, CDotShape, C1DotShape, RewardFrameShape, RiskFrameShape];
}
