using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.RiskReward;

/// <summary>
/// A message to update a risk reward in the UI thread.
/// </summary>
public sealed record UpdateUIThreadRiskRewardPointsMessage(
    string DrawingId, 
    IPoint TopLeftPoint,
    IPoint MiddleLeftPoint, 
    IPoint BottomLeftPoint,
    IPoint MiddleRightPoint,
    bool IsFixedRatio,
    decimal RatioValue) : IUpdateUIThreadDrawingPointsMessage;
