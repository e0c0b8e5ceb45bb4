/*
 * Describes the UI-thread copy of a risk/reward drawing. It has four points, separate color,
 * width, dash and opacity for the risk and reward sides, and the order type, direction, size,
 * profit, ratio and distance values.
 */
using Mobile.Domain.Chart;
using Core.Tools.System;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Drawings;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

/// <summary>
/// Its order fields are the drawing's order settings, which the risk/reward calculations read.
/// </summary>
public interface IUIThreadRiskReward : IUIThreadDrawing, IRiskRewardOrderSettings
{
    int RewardOpacityPercent { get; set; }
    RiskRewardOrderType OrderType { get; set; }
    TradeSide OrderDirection { get; set; }
    int RiskLineDash { get; set; }
    int RewardLineDash { get; set; }
    int RiskOpacityPercent { get; set; }
    IPoint APoint { get; set; }
    IPoint BPoint { get; set; }
    IPoint CPoint { get; set; }
    IPoint DPoint { get; set; }
    Argb RiskColor { get; set; }
    Argb RewardColor { get; set; }
    int RiskLineWidth { get; set; }
    int RewardLineWidth { get; set; }
    RiskRewardCalculationMode CalculationMode { get; set; }
    RiskRewardProfitType ProfitType { get; set; }
    /// <summary>
    /// On the main-thread drawing, size and profit changes raise their own events, which the
    /// synchronization service turns into settings messages.
    /// </summary>
    decimal Size { get; set; }
    decimal ProfitValue { get; set; }
    decimal RatioValue { get; set; }
    bool IsFixedRatio { get; set; }
    /// <summary>
    /// Read-only, unlike every other member here.
    /// </summary>
    bool IsNewDrawing { get; }
    decimal RiskDistance { get; set; }
    decimal RewardDistance { get; set; }
}
