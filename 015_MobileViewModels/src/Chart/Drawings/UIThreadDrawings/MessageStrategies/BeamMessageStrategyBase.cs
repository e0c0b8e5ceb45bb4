/*
 * Carries a beam-like drawing's settings and points between the main-thread drawing and its
 * UI-thread copy. Settings and points go from main to UI as messages, applied field by field and
 * point by point. Points also come back, and are written as values into the main drawing's
 * existing points. Subclasses add creation and the reverse message.
 */
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Beam;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// Settings and points of every beam-like drawing travel in the beam messages; a subclass only
/// decides which UI-thread drawing and which drawing type the messages carry.
/// </summary>
public abstract class BeamMessageStrategyBase<TUIThreadDrawing>
    : DrawingTypeMessageHandlerBase<TUIThreadDrawing, IMainThreadBeam, CreateBeamMessage, UpdateUIThreadBeamSettingsMessage,
        UpdateMainThreadBeamMessage, UpdateUIThreadBeamPointsMessage>
    where TUIThreadDrawing : UIThreadBeamBase
{
    protected override UpdateUIThreadBeamSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(IMainThreadBeam drawing)
    {
        // Arguments are positional, so their order must match the message's constructor. The
        // message's Opacity is filled from OpacityPercent, so it holds a percentage.
        return new UpdateUIThreadBeamSettingsMessage(drawing.InstanceId,
            drawing.IsLocked,
            drawing.ShowAngle,
            drawing.ExtendToInfinity,
            drawing.Argb,
            drawing.OpacityPercent,
            drawing.LineDash,
            drawing.LineWidth,
            drawing.MagnetType);
    }

    protected override void UpdateUIThreadDrawingSettings(TUIThreadDrawing drawing, UpdateUIThreadBeamSettingsMessage message)
    {
        drawing.IsLocked = message.IsLocked;
        drawing.ShowAngle = message.ShowAngle;
        drawing.ExtendToInfinity = message.ExtendToInfinity;
        drawing.Argb = message.Argb;
        drawing.OpacityPercent = message.Opacity;
        drawing.LineDash = message.LineDash;
        drawing.LineWidth = message.LineWidth;
        drawing.MagnetType = message.MagnetType;
    }

    protected override UpdateUIThreadBeamPointsMessage CreateUpdateUIThreadDrawingPointsMessage(IMainThreadBeam drawing)
    {
        return new UpdateUIThreadBeamPointsMessage(drawing.InstanceId, drawing.StartPoint.Clone(), drawing.EndPoint.Clone());
    }

    protected override void UpdateUIThreadDrawingPoints(TUIThreadDrawing drawing, UpdateUIThreadBeamPointsMessage message)
    {
        // The copy takes the message's point objects themselves, not their values.
        drawing.StartPoint = message.StartPoint;
        drawing.EndPoint = message.EndPoint;
    }

    protected override void UpdateMainThreadDrawingPoints(IMainThreadBeam drawing, UpdateMainThreadBeamMessage message)
    {
        // The main drawing's point objects stay in place; only their price and time change.
        drawing.StartPoint.Price = message.StartPoint.Price;
        drawing.StartPoint.DateTime = message.StartPoint.DateTime;
        drawing.EndPoint.Price = message.EndPoint.Price;
        drawing.EndPoint.DateTime = message.EndPoint.DateTime;
    }
}
