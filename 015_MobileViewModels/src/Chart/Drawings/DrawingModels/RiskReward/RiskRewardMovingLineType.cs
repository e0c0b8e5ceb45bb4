namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

/// <summary>
/// Which line of a risk/reward drawing is being dragged: A (top), B (bottom) or A1 (entry).
/// </summary>
public enum RiskRewardMovingLineType
{
    TopLineMoving,
    BottomLineMoving,
    MiddleLineMoving
}
