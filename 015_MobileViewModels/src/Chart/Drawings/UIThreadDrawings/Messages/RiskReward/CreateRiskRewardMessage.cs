/*
 * Immutable message carrying what is needed to create a risk-reward drawing: four anchor points,
 * order type and direction, calculation and profit modes, and size, profit and ratio values.
 */
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.RiskReward;

/// <summary>
/// IsPrototype defaults to false, so callers creating an ordinary drawing can omit it.
/// </summary>
public sealed record CreateRiskRewardMessage(
    string DrawingId,
    string OriginalDrawingId,
    Mobile.Domain.Drawings.IPoint APoint,
    Mobile.Domain.Drawings.IPoint BPoint,
    Mobile.Domain.Drawings.IPoint CPoint,
    Mobile.Domain.Drawings.IPoint DPoint,
    Mobile.Domain.Drawings.RiskReward.RiskRewardOrderType OrderType,
    Mobile.Domain.Traders.TradeSide OrderDirection,
    Mobile.Domain.Chart.JsonObjects.RiskRewardCalculationMode CalculationMode,
    Mobile.Domain.Chart.JsonObjects.RiskRewardProfitType ProfitType,
    decimal Size,
    decimal ProfitValue,
    decimal RatioValue,
    bool IsFixedRatio,
    bool IsPrototype = false) : ICreateDrawingMessage
{
    /// <summary>
    /// Fixed rather than passed in, so every instance reports itself as a risk-reward drawing.
    /// </summary>
    public Mobile.Domain.Drawings.UIThreadDrawingType DrawingType => Mobile.Domain.Drawings.UIThreadDrawingType.RiskReward;
}
