using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.RiskReward;

/// <summary>
/// A message to update a risk reward on the main thread.
/// </summary>
public sealed record UpdateMainThreadRiskRewardMessage(
    string DrawingId,
    IPoint? APoint,
    IPoint? BPoint,
    IPoint? CPoint,
    IPoint? DPoint,
    RiskRewardOrderType OrderType,
    decimal RatioValue,
    decimal RiskDistance,
    decimal RewardDistance,
    decimal Size
) : IUpdateMainThreadDrawingPointsMessage
{
    /// <summary>
    /// The drawing type.
    /// </summary>
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.RiskReward;
}
