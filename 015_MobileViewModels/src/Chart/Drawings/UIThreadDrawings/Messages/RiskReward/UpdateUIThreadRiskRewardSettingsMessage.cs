/*
 * Immutable record with the settings of a risk-reward drawing: magnet mode; separate color,
 * opacity, line width and dash values for the risk and reward sides; lock state; order type and
 * trade side; calculation and profit modes; and the size, profit, ratio and fixed-ratio values.
 */
using Core.Tools.System;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Annotations;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.RiskReward;

/// <summary>
/// Unlike the rectangle messages it carries no points, only settings, implements
/// IUpdateUIThreadDrawingSettingsMessage and is tagged with the plain Update kind.
/// </summary>
[DrawingMessage(Type = UIThreadDrawingType.RiskReward, MessageType = DrawingMessageType.Update)]
public sealed record UpdateUIThreadRiskRewardSettingsMessage(
    string DrawingId,
    MagnetType MagnetType,
    Argb RiskColor,
    Argb RewardColor,
    int RiskOpacity,
    int RewardOpacity,
    int RiskLineWidth,
    int RewardLineWidth,
    int RiskLineDash,
    int RewardLineDash,
    bool IsLocked,
    RiskRewardOrderType OrderType,
    TradeSide TradeSide,
    RiskRewardCalculationMode CalculationMode,
    RiskRewardProfitType ProfitType,
    decimal Size,
    decimal ProfitValue,
    decimal RatioValue,
    bool IsFixedRatio) : IUpdateUIThreadDrawingSettingsMessage;
