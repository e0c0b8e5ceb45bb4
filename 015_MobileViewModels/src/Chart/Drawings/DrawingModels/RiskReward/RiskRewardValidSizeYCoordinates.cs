/*
 * Pairs the current and next Y coordinates, each with its size.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

/// <summary>
/// Being a record struct, it compares equal by all four values.
/// </summary>
public record struct RiskRewardValidSizeYCoordinates(
    double CurrentY,
    double NextY,
    decimal SizeForCurrentY,
    decimal SizeForNextY);
