/*
 * Converts a risk/reward drawing between its main-thread and UI-thread forms for
 * DrawingTypeMessageHandlerBase. The create message carries the four points and the order
 * settings. The settings message carries colours, widths, dashes, lock and magnet along with the
 * same order settings, while the UI-bound points message adds only IsFixedRatio and RatioValue to
 * the points. Edits made on the UI thread return the points with OrderType, RatioValue,
 * RiskDistance, RewardDistance and Size, which the main drawing takes as given.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.RiskReward;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// Points map as A = top left, B = middle left (entry), C = bottom left, D = middle right. Besides
/// points, the order settings travel with every message so the UI thread can recompute the
/// risk and reward areas.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IRiskRewardMessageStrategy))]
public sealed class RiskRewardMessageStrategy
    : DrawingTypeMessageHandlerBase<UIThreadRiskReward, IMainThreadRiskRewardDrawing, CreateRiskRewardMessage,
        UpdateUIThreadRiskRewardSettingsMessage, UpdateMainThreadRiskRewardMessage, UpdateUIThreadRiskRewardPointsMessage>,
      IRiskRewardMessageStrategy
{
    protected override CreateRiskRewardMessage CreateMessageToCreateUIThreadDrawing(IMainThreadRiskRewardDrawing drawing)
    {
        // The create message carries the points and every order setting, so the UI drawing starts
        // without its colours, widths and dashes until a settings message arrives.
        return new CreateRiskRewardMessage(drawing.InstanceId, drawing.OriginalDrawingId,
            drawing.TopLeftPoint.Clone(),
            drawing.MiddleLeftPoint.Clone(),
            drawing.BottomLeftPoint.Clone(),
            drawing.MiddleRightPoint.Clone(),
            drawing.OrderType,
            drawing.OrderDirection,
            drawing.CalculationMode,
            drawing.ProfitType,
            drawing.Size,
            drawing.ProfitValue,
            drawing.RatioValue,
            drawing.IsFixedRatio,
            drawing is IMainThreadDrawingPrototype);
    }

    protected override UIThreadRiskReward CreateUIThreadDrawing(CreateRiskRewardMessage message)
    {
        // The UI constructor takes IsPrototype before the order settings, while the create message
        // was built with it last; both lists are positional, so each must keep matching its own
        // constructor.
        return new UIThreadRiskReward(message.DrawingId, message.OriginalDrawingId,
            message.APoint, message.BPoint, message.CPoint, message.DPoint,
            message.IsPrototype,
            message.OrderType,
            message.OrderDirection,
            message.CalculationMode,
            message.ProfitType,
            message.Size,
            message.ProfitValue,
            message.RatioValue,
            message.IsFixedRatio);
    }

    protected override UpdateUIThreadRiskRewardSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(IMainThreadRiskRewardDrawing drawing)
    {
        return new UpdateUIThreadRiskRewardSettingsMessage(drawing.InstanceId,
            drawing.MagnetType,
            drawing.RiskColor,
            drawing.RewardColor,
            drawing.RiskOpacityPercent,
            drawing.RewardOpacityPercent,
            drawing.RiskLineWidth,
            drawing.RewardLineWidth,
            drawing.RiskLineDash,
            drawing.RewardLineDash,
            drawing.IsLocked,
            drawing.OrderType,
            drawing.OrderDirection,
            drawing.CalculationMode,
            drawing.ProfitType,
            drawing.Size,
            drawing.ProfitValue,
            drawing.RatioValue,
            drawing.IsFixedRatio);
    }

    protected override void UpdateUIThreadDrawingSettings(UIThreadRiskReward drawing, UpdateUIThreadRiskRewardSettingsMessage message)
    {
        drawing.MagnetType = message.MagnetType;
        drawing.RiskColor = message.RiskColor;
        drawing.RewardColor = message.RewardColor;
        // Some message properties have other names than the drawing's: RiskOpacity and
        // RewardOpacity feed the opacity percentages, and TradeSide feeds OrderDirection, which
        // was filled from OrderDirection on the main side.
        drawing.RiskOpacityPercent = message.RiskOpacity;
        drawing.RewardOpacityPercent = message.RewardOpacity;
        drawing.RiskLineWidth = message.RiskLineWidth;
        drawing.RewardLineWidth = message.RewardLineWidth;
        drawing.RiskLineDash = message.RiskLineDash;
        drawing.RewardLineDash = message.RewardLineDash;
        drawing.IsLocked = message.IsLocked;
        drawing.OrderType = message.OrderType;
        drawing.OrderDirection = message.TradeSide;
        drawing.CalculationMode = message.CalculationMode;
        drawing.ProfitType = message.ProfitType;
        drawing.Size = message.Size;
        drawing.ProfitValue = message.ProfitValue;
        drawing.RatioValue = message.RatioValue;
        drawing.IsFixedRatio = message.IsFixedRatio;
    }

    protected override UpdateUIThreadRiskRewardPointsMessage CreateUpdateUIThreadDrawingPointsMessage(IMainThreadRiskRewardDrawing drawing)
    {
        return new UpdateUIThreadRiskRewardPointsMessage(drawing.InstanceId,
            drawing.TopLeftPoint.Clone(),
            drawing.MiddleLeftPoint.Clone(),
            drawing.BottomLeftPoint.Clone(),
            drawing.MiddleRightPoint.Clone(),
            drawing.IsFixedRatio,
            drawing.RatioValue);
    }

    protected override void UpdateUIThreadDrawingPoints(UIThreadRiskReward drawing, UpdateUIThreadRiskRewardPointsMessage message)
    {
        drawing.APoint = message.TopLeftPoint;
        drawing.BPoint = message.MiddleLeftPoint;
        drawing.CPoint = message.BottomLeftPoint;
        drawing.DPoint = message.MiddleRightPoint;
        // Because ratio state rides with the points, a points update alone also refreshes
        // IsFixedRatio and RatioValue on the UI drawing, without a settings message.
        drawing.IsFixedRatio = message.IsFixedRatio;
        drawing.RatioValue = message.RatioValue;
    }

    protected override UpdateMainThreadRiskRewardMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadRiskReward drawing)
    {
        // RiskDistance and RewardDistance are read from the UI drawing and sent back; the main
        // drawing receives them rather than working them out here.
        return new UpdateMainThreadRiskRewardMessage(drawing.DrawingId,
            drawing.APoint.Clone(),
            drawing.BPoint.Clone(),
            drawing.CPoint.Clone(),
            drawing.DPoint.Clone(),
            drawing.OrderType,
            drawing.RatioValue,
            drawing.RiskDistance,
            drawing.RewardDistance,
            drawing.Size);
    }

    protected override void UpdateMainThreadDrawingPoints(IMainThreadRiskRewardDrawing drawing, UpdateMainThreadRiskRewardMessage message)
    {
        // Each point goes through CopyPoint, which skips any the message leaves null; for example,
        // with APoint null and BPoint at price 1.2050, TopLeftPoint keeps its values and
        // MiddleLeftPoint.Price becomes 1.2050.
        CopyPoint(message.APoint, drawing.TopLeftPoint);
        CopyPoint(message.BPoint, drawing.MiddleLeftPoint);
        CopyPoint(message.CPoint, drawing.BottomLeftPoint);
        CopyPoint(message.DPoint, drawing.MiddleRightPoint);
        drawing.OrderType = message.OrderType;
        drawing.RatioValue = message.RatioValue;
        drawing.RiskDistance = message.RiskDistance;
        drawing.RewardDistance = message.RewardDistance;
        drawing.Size = message.Size;
    }

    /// <summary>
    /// A point the message leaves out keeps its value on the main drawing.
    /// </summary>
    private static void CopyPoint(IPoint? source, IPoint target)
    {
        if (source is null)
        {
            return;
        }

        // The target object itself is kept; only its Price and DateTime are replaced.
        target.Price = source.Price;
        target.DateTime = source.DateTime;
    }
}
