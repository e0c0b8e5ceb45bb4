/*
 * Translates a horizontal line between its main-thread form (IHorizontalLine) and its UI-thread
 * form (UIThreadHorizontalLine) through the same DrawingTypeMessageHandlerBase hooks as the other
 * strategies. Its position is a single Price rather than chart points, so no method here calls
 * Clone. Settings carry no levels.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.HorizontalLine;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

[Export(InstanceKind.SingleInstance, typeof(IHorizontalLineMessageStrategy))]
public sealed class HorizontalLineMessageStrategy
    : DrawingTypeMessageHandlerBase<UIThreadHorizontalLine, Domain.Drawings.HorizontalLine.IHorizontalLine, 
        CreateHorizontalLineMessage, UpdateUIThreadHorizontalLineSettingsMessage, UpdateMainThreadHorizontalLineMessage, 
        UpdateUIThreadHorizontalLinePointsMessage>, 
      IHorizontalLineMessageStrategy
{
    /// <summary>
    /// The whole position update is one price, with no time coordinate to carry.
    /// </summary>
    protected override void UpdateUIThreadDrawingPoints(UIThreadHorizontalLine uiThreadDrawing, UpdateUIThreadHorizontalLinePointsMessage message)
    {
        uiThreadDrawing.Price = message.Price;
    }

    protected override UpdateUIThreadHorizontalLinePointsMessage CreateUpdateUIThreadDrawingPointsMessage(Domain.Drawings.HorizontalLine.IHorizontalLine mainThreadDrawing)
    {
        return new UpdateUIThreadHorizontalLinePointsMessage(mainThreadDrawing.InstanceId, mainThreadDrawing.Price);
    }

    protected override CreateHorizontalLineMessage CreateMessageToCreateUIThreadDrawing(Domain.Drawings.HorizontalLine.IHorizontalLine drawing)
    {
        // IsPrototype is true only when the drawing also implements IMainThreadDrawingPrototype.
        return new CreateHorizontalLineMessage(drawing.InstanceId, drawing.OriginalDrawingId,
            drawing.Price, 
            drawing is Domain.Drawings.IMainThreadDrawingPrototype);
    }

    protected override UIThreadHorizontalLine CreateUIThreadDrawing(CreateHorizontalLineMessage message)
    {
        return new UIThreadHorizontalLine(message.DrawingId,
            message.OriginalDrawingId,
            message.Price,
            message.IsPrototype);
    }

    /// <summary>
    /// OpacityPercent is passed after LineWidth. The message exposes it as Opacity, which
    /// UpdateUIThreadDrawingSettings copies back into OpacityPercent.
    /// </summary>
    protected override UpdateUIThreadHorizontalLineSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(Domain.Drawings.HorizontalLine.IHorizontalLine drawing)
    {
        return new UpdateUIThreadHorizontalLineSettingsMessage(drawing.InstanceId,
            drawing.Argb,
            drawing.LineDash,
            drawing.LineWidth,
            drawing.OpacityPercent,
            drawing.IsLocked,
            drawing.MagnetType);
    }

    protected override void UpdateUIThreadDrawingSettings(UIThreadHorizontalLine drawing, UpdateUIThreadHorizontalLineSettingsMessage message)
    {
        drawing.Argb = message.Argb;
        drawing.LineDash = message.LineDash;
        drawing.LineWidth = message.LineWidth;
        drawing.OpacityPercent = message.Opacity;
        drawing.IsLocked = message.IsLocked;
        drawing.MagnetType = message.MagnetType;
    }

    protected override UpdateMainThreadHorizontalLineMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadHorizontalLine drawing)
    {
        return new UpdateMainThreadHorizontalLineMessage(drawing.DrawingId, drawing.Price);
    }

    /// <summary>
    /// Writes the UI-side price straight back onto the main-thread drawing, completing the round
    /// trip that CreateUpdateMainThreadDrawingPointsMessage starts.
    /// </summary>
    protected override void UpdateMainThreadDrawingPoints(Domain.Drawings.HorizontalLine.IHorizontalLine drawing, UpdateMainThreadHorizontalLineMessage message)
    {
        drawing.Price = message.Price;
    }
}
