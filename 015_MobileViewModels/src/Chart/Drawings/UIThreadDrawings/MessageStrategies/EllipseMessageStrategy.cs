/*
 * Maps an ellipse between its main-thread drawing and its UI-thread copy. Create and points
 * messages carry the two corner points; the settings message carries line and fill styling, the
 * lock flag and the magnet type. The base class casts the untyped calls and hands them to these
 * overrides. Creation and settings go only from main to UI; points go both ways.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Fillable.Ellipse;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Ellipse;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// The main-thread ellipse is kept as top-left and bottom-right points; the UI-thread copy calls
/// them APoint and CPoint.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IEllipseMessageStrategy))]
public sealed class EllipseMessageStrategy
    : DrawingTypeMessageHandlerBase<UIThreadEllipse, IMainThreadEllipse, CreateEllipseMessage, UpdateUIThreadEllipseSettingsMessage,
        UpdateMainThreadEllipseMessage, UpdateUIThreadEllipsePointsMessage>,
      IEllipseMessageStrategy
{
    protected override CreateEllipseMessage CreateMessageToCreateUIThreadDrawing(IMainThreadEllipse drawing)
    {
        // Unlike the beam create message, no drawing type is passed here. The prototype flag is
        // true only when the drawing implements IMainThreadDrawingPrototype.
        return new CreateEllipseMessage(drawing.InstanceId, drawing.OriginalDrawingId,
            drawing.TopLeftPoint.Clone(),
            drawing.BottomRightPoint.Clone(),
            drawing is IMainThreadDrawingPrototype);
    }

    protected override UIThreadEllipse CreateUIThreadDrawing(CreateEllipseMessage message)
    {
        return new UIThreadEllipse(message.DrawingId, message.OriginalDrawingId, message.APoint, message.CPoint, message.IsPrototype);
    }

    protected override UpdateUIThreadEllipseSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(IMainThreadEllipse drawing)
    {
        // Named arguments, so their order need not match the message's constructor.
        return new UpdateUIThreadEllipseSettingsMessage(DrawingId: drawing.InstanceId,
            Argb: drawing.Argb,
            LineDash: drawing.LineDash,
            LineWidth: drawing.LineWidth,
            OpacityPercent: drawing.OpacityPercent,
            FillArgb: drawing.FillArgb,
            FillOpacityPercent: drawing.FillOpacityPercent,
            IsLocked: drawing.IsLocked,
            MagnetType: drawing.MagnetType);
    }

    protected override void UpdateUIThreadDrawingSettings(UIThreadEllipse drawing, UpdateUIThreadEllipseSettingsMessage message)
    {
        drawing.Argb = message.Argb;
        drawing.LineDash = message.LineDash;
        drawing.LineWidth = message.LineWidth;
        drawing.OpacityPercent = message.OpacityPercent;
        // Fill color and fill opacity are what the ellipse adds over the beam settings; the beam's
        // angle and infinite-extension flags are absent.
        drawing.FillArgb = message.FillArgb;
        drawing.FillOpacityPercent = message.FillOpacityPercent;
        drawing.IsLocked = message.IsLocked;
        drawing.MagnetType = message.MagnetType;
    }

    protected override UpdateUIThreadEllipsePointsMessage CreateUpdateUIThreadDrawingPointsMessage(IMainThreadEllipse drawing)
    {
        return new UpdateUIThreadEllipsePointsMessage(drawing.InstanceId, drawing.TopLeftPoint.Clone(), drawing.BottomRightPoint.Clone());
    }

    protected override void UpdateUIThreadDrawingPoints(UIThreadEllipse drawing, UpdateUIThreadEllipsePointsMessage message)
    {
        // The points message names the corners TopLeftPoint and BottomRightPoint, while the copy
        // stores them as APoint and CPoint. The copy takes the message's point objects themselves.
        drawing.APoint = message.TopLeftPoint;
        drawing.CPoint = message.BottomRightPoint;
    }

    protected override UpdateMainThreadEllipseMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadEllipse drawing)
    {
        // Reverse message, built from the copy's APoint and CPoint.
        return new UpdateMainThreadEllipseMessage(drawing.DrawingId, drawing.APoint.Clone(), drawing.CPoint.Clone());
    }

    protected override void UpdateMainThreadDrawingPoints(IMainThreadEllipse drawing, UpdateMainThreadEllipseMessage message)
    {
        // The main drawing's point objects are kept; only their values change.
        drawing.TopLeftPoint.Price = message.APoint.Price;
        drawing.TopLeftPoint.DateTime = message.APoint.DateTime;
        // CPoint goes back to the bottom-right point, mirroring UpdateUIThreadDrawingPoints.
        drawing.BottomRightPoint.Price = message.CPoint.Price;
        drawing.BottomRightPoint.DateTime = message.CPoint.DateTime;
    }
}
