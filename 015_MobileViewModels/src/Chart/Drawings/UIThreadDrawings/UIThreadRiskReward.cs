/*
 * A UI-thread risk/reward drawing. Its four points come from constructor parameters named
 * top-left, middle-left, bottom-left and middle-right and are stored as APoint to DPoint. Order
 * type, direction, calculation mode, profit type, size, profit, ratio and the fixed-ratio flag are
 * all passed in. Styling is not passed in; the constructor sets it to fixed defaults. Unlike the
 * other drawings here, the class is not sealed.
 */
using Core.Tools.System;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Drawings;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public class UIThreadRiskReward : UIThreadDrawingBase, IUIThreadRiskReward
{
    public UIThreadRiskReward(string drawingId, string? originalDrawingId, IPoint topLeftPoint, IPoint middleLeftPoint,
        IPoint bottomLeftPoint, IPoint middleRightPoint, bool isPrototype, RiskRewardOrderType orderType,
        TradeSide orderDirection, RiskRewardCalculationMode calculationMode, RiskRewardProfitType profitType,
        decimal size, decimal profitValue, decimal ratioValue, bool isFixedRatio)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.RiskReward, isPrototype)
    {
        APoint = topLeftPoint;
        BPoint = middleLeftPoint;
        CPoint = bottomLeftPoint;
        DPoint = middleRightPoint;
        OrderType = orderType;
        OrderDirection = orderDirection;
        CalculationMode = calculationMode;
        ProfitType = profitType;
        Size = size;
        ProfitValue = profitValue;
        RatioValue = ratioValue;
        IsFixedRatio = isFixedRatio;
        // Both zones start at opacity 30, with the ChartConstants default red for risk and default
        // green for reward, line width 1 and dash 5. Later settings may overwrite any of these.
        RiskOpacityPercent = 30;
        RewardOpacityPercent = 30;
        RiskColor = ChartConstants.DefaultRedArgb;
        RewardColor = ChartConstants.DefaultGreenArgb;
        RiskLineWidth = 1;
        RewardLineWidth = 1;
        RiskLineDash = 5;
        RewardLineDash = 5;
    }

    public int RewardOpacityPercent { get; set; }
    public RiskRewardOrderType OrderType { get; set; }
    public TradeSide OrderDirection { get; set; }
    public int RiskLineDash { get; set; }
    public int RewardLineDash { get; set; }
    public int RiskOpacityPercent { get; set; }
    public IPoint APoint { get; set; }
    public IPoint BPoint { get; set; }
    public IPoint CPoint { get; set; }
    public IPoint DPoint { get; set; }
    public Argb RiskColor { get; set; }
    public Argb RewardColor { get; set; }
    public int RiskLineWidth { get; set; }
    public int RewardLineWidth { get; set; }
    public RiskRewardCalculationMode CalculationMode { get; set; }
    public RiskRewardProfitType ProfitType { get; set; }
    public decimal Size { get; set; }
    public decimal ProfitValue { get; set; }
    public decimal RatioValue { get; set; }
    public bool IsFixedRatio { get; set; }

    /// <summary>
    /// The drawing counts as new while BPoint lacks a date-time or a price. For example, a BPoint
    /// with a time but a null price gives true.
    /// </summary>
    public bool IsNewDrawing => BPoint.DateTime is null || BPoint.Price is null;

    /// <summary>
    /// Neither distance is set by the constructor, so both read 0 until assigned.
    /// </summary>
    public decimal RiskDistance { get; set; }
    public decimal RewardDistance { get; set; }
}
