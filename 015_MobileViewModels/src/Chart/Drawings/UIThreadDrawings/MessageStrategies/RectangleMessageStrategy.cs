/*
 * Converts a rectangle between its main-thread and UI-thread forms for
 * DrawingTypeMessageHandlerBase. Create, settings and points messages are built from the main
 * drawing and applied to the UI drawing. A points message built from a UI edit is written back to
 * the main drawing. The two corners keep their roles across the hop, and settings travel only from
 * main to UI.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Fillable.Rectangle;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Rectangle;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// The main-thread rectangle is kept as top-left and bottom-right points; the UI-thread copy calls
/// them APoint and CPoint.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IRectangleMessageStrategy))]
public sealed class RectangleMessageStrategy
    : DrawingTypeMessageHandlerBase<UIThreadRectangle, IMainThreadRectangle, CreateRectangleMessage, UpdateUIThreadRectangleSettingsMessage,
        UpdateMainThreadRectangleMessage, UpdateUIThreadRectanglePointsMessage>,
      IRectangleMessageStrategy
{
    protected override CreateRectangleMessage CreateMessageToCreateUIThreadDrawing(IMainThreadRectangle drawing)
    {
        return new CreateRectangleMessage(drawing.InstanceId, drawing.OriginalDrawingId,
            drawing.TopLeftPoint.Clone(),
            drawing.BottomRightPoint.Clone(),
            drawing is IMainThreadDrawingPrototype);
    }

    protected override UIThreadRectangle CreateUIThreadDrawing(CreateRectangleMessage message)
    {
        return new UIThreadRectangle(message.DrawingId, message.OriginalDrawingId, message.APoint, message.CPoint, message.IsPrototype);
    }

    protected override UpdateUIThreadRectangleSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(IMainThreadRectangle drawing)
    {
        // Named arguments tie each value to its parameter, so reordering these lines changes
        // nothing; fill colour and fill opacity are sent beside the line settings.
        return new UpdateUIThreadRectangleSettingsMessage(DrawingId: drawing.InstanceId,
            Argb: drawing.Argb,
            LineDash: drawing.LineDash,
            LineWidth: drawing.LineWidth,
            OpacityPercent: drawing.OpacityPercent,
            FillArgb: drawing.FillArgb,
            FillOpacityPercent: drawing.FillOpacityPercent,
            IsLocked: drawing.IsLocked,
            MagnetType: drawing.MagnetType);
    }

    protected override void UpdateUIThreadDrawingSettings(UIThreadRectangle drawing, UpdateUIThreadRectangleSettingsMessage message)
    {
        drawing.Argb = message.Argb;
        drawing.LineDash = message.LineDash;
        drawing.LineWidth = message.LineWidth;
        drawing.OpacityPercent = message.OpacityPercent;
        drawing.FillArgb = message.FillArgb;
        drawing.FillOpacityPercent = message.FillOpacityPercent;
        drawing.IsLocked = message.IsLocked;
        drawing.MagnetType = message.MagnetType;
    }

    protected override UpdateUIThreadRectanglePointsMessage CreateUpdateUIThreadDrawingPointsMessage(IMainThreadRectangle drawing)
    {
        return new UpdateUIThreadRectanglePointsMessage(drawing.InstanceId, drawing.TopLeftPoint.Clone(), drawing.BottomRightPoint.Clone());
    }

    protected override void UpdateUIThreadDrawingPoints(UIThreadRectangle drawing, UpdateUIThreadRectanglePointsMessage message)
    {
        // The UI drawing adopts the message's point objects instead of copying their values, so
        // whatever Clone() returned on the main thread becomes the UI drawing's APoint and CPoint.
        drawing.APoint = message.TopLeftPoint;
        drawing.CPoint = message.BottomRightPoint;
    }

    protected override UpdateMainThreadRectangleMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadRectangle drawing)
    {
        // A UI-thread edit is packaged under the same drawing id, so it can be matched to its main
        // drawing; the corners go out through Clone() as in every other message here.
        return new UpdateMainThreadRectangleMessage(drawing.DrawingId, drawing.APoint.Clone(), drawing.CPoint.Clone());
    }

    protected override void UpdateMainThreadDrawingPoints(IMainThreadRectangle drawing, UpdateMainThreadRectangleMessage message)
    {
        // The main drawing's point objects are kept; only their values change.
        drawing.TopLeftPoint.Price = message.APoint.Price;
        // For example, dragging the top-left corner to price 50.25 sets TopLeftPoint.Price to
        // 50.25 and its DateTime to the message's, while BottomRightPoint takes the CPoint values
        // even if they did not change.
        drawing.TopLeftPoint.DateTime = message.APoint.DateTime;
        drawing.BottomRightPoint.Price = message.CPoint.Price;
        drawing.BottomRightPoint.DateTime = message.CPoint.DateTime;
    }
}
