/*
 * Converts a text drawing between its main-thread and UI-thread forms for
 * DrawingTypeMessageHandlerBase. The create and points messages carry the anchor point with
 * WidthInDp and HeightInDp, and the same three come back from the UI thread after an edit. The
 * text itself, its font style and the three colour and opacity pairs arrive only with the settings
 * message.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Text;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Text;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// A text drawing has one anchor point and a size in dp; its border colour travels as the common
/// line colour of the UI-thread drawing.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(ITextMessageStrategy))]
public sealed class TextMessageStrategy
    : DrawingTypeMessageHandlerBase<UIThreadText, IMainThreadText, CreateTextMessage, UpdateUIThreadTextSettingsMessage,
        UpdateMainThreadTextMessage, UpdateUIThreadTextPointsMessage>,
      ITextMessageStrategy
{
    protected override CreateTextMessage CreateMessageToCreateUIThreadDrawing(IMainThreadText drawing)
    {
        // A new UI text drawing gets its position and size but no text or colours until a settings
        // message is applied.
        return new CreateTextMessage(drawing.InstanceId, drawing.OriginalDrawingId, drawing.TopLeftPoint.Clone(),
            drawing.WidthInDp, drawing.HeightInDp, drawing is IMainThreadDrawingPrototype);
    }

    protected override UIThreadText CreateUIThreadDrawing(CreateTextMessage message)
    {
        return new UIThreadText(message.DrawingId, message.OriginalDrawingId, message.APoint, message.WidthInDp, message.HeightInDp,
            message.IsPrototype);
    }

    protected override UpdateUIThreadTextSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(IMainThreadText drawing)
    {
        return new UpdateUIThreadTextSettingsMessage(drawing.InstanceId,
            drawing.Text,
            drawing.TextSize,
            drawing.IsBold,
            drawing.IsItalic,
            drawing.TextArgb,
            drawing.TextColorOpacityPercent,
            drawing.BorderArgb,
            drawing.BorderOpacityPercent,
            drawing.BackgroundArgb,
            drawing.BackgroundColorOpacityPercent,
            drawing.IsLocked,
            drawing.MagnetType);
    }

    protected override void UpdateUIThreadDrawingSettings(UIThreadText drawing, UpdateUIThreadTextSettingsMessage message)
    {
        drawing.Text = message.Text;
        drawing.TextSize = message.TextSize;
        drawing.IsBold = message.IsBold;
        drawing.IsItalic = message.IsItalic;
        drawing.TextArgb = message.TextArgb;
        drawing.TextColorOpacityPercent = message.TextColorOpacityPercent;
        // BorderArgb lands in the shared Argb property while BorderOpacityPercent keeps its own
        // property, so the border colour and its opacity sit under different names on the UI
        // drawing.
        drawing.Argb = message.BorderArgb;
        drawing.BorderOpacityPercent = message.BorderOpacityPercent;
        drawing.BackgroundArgb = message.BackgroundArgb;
        // The message calls this value BackgroundColorOpacityPercent, while the UI drawing calls
        // it BackgroundOpacityPercent.
        drawing.BackgroundOpacityPercent = message.BackgroundColorOpacityPercent;
        drawing.IsLocked = message.IsLocked;
        drawing.MagnetType = message.MagnetType;
    }

    protected override UpdateUIThreadTextPointsMessage CreateUpdateUIThreadDrawingPointsMessage(IMainThreadText drawing)
    {
        return new UpdateUIThreadTextPointsMessage(drawing.InstanceId, drawing.TopLeftPoint.Clone(), drawing.WidthInDp, drawing.HeightInDp);
    }

    protected override void UpdateUIThreadDrawingPoints(UIThreadText drawing, UpdateUIThreadTextPointsMessage message)
    {
        // Size travels with the point, so resizing the box on either side is a points update, not
        // a settings update.
        drawing.APoint = message.TopLeftPoint;
        drawing.WidthInDp = message.WidthInDp;
        drawing.HeightInDp = message.HeightInDp;
    }

    protected override UpdateMainThreadTextMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadText drawing)
    {
        return new UpdateMainThreadTextMessage(drawing.DrawingId, drawing.APoint.Clone(), drawing.WidthInDp, drawing.HeightInDp);
    }

    protected override void UpdateMainThreadDrawingPoints(IMainThreadText drawing, UpdateMainThreadTextMessage message)
    {
        // For example, a box dragged to price 1.10 and stretched to 180 by 60 dp leaves the same
        // TopLeftPoint object at 1.10 and sets WidthInDp to 180 and HeightInDp to 60.
        drawing.TopLeftPoint.Price = message.APoint.Price;
        drawing.TopLeftPoint.DateTime = message.APoint.DateTime;
        drawing.WidthInDp = message.WidthInDp;
        drawing.HeightInDp = message.HeightInDp;
    }
}
