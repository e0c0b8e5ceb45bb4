/*
 * Converts an equidistant price channel between its main-thread and UI-thread forms by building
 * and applying messages, as the per-type overrides of DrawingTypeMessageHandlerBase. A main-thread
 * drawing yields a create message, a settings message and a points message, each applied to the
 * UI-thread drawing with the same id. A UI-thread edit yields a main-thread points message that is
 * written back onto the main drawing. Geometry is the two main-line points plus the parallel-line
 * distance, and settings go only from main to UI in this class. Points always enter a message
 * through Clone(), never as the drawing's own objects.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.EquidistantChannel;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.EquidistantPriceChannel;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// The channel is its main line plus the price distance of the parallel line; the main thread
/// calls that distance Distance.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IEquidistantPriceChannelMessageStrategy))]
public sealed class EquidistantPriceChannelMessageStrategy
    : DrawingTypeMessageHandlerBase<UIThreadEquidistantPriceChannel, IMainThreadEquidistantPriceChannel, CreateEquidistantPriceChannelMessage,
        UpdateUIThreadEquidistantPriceChannelSettingsMessage, UpdateMainThreadEquidistantPriceChannelMessage,
        UpdateUIThreadEquidistantPriceChannelPointsMessage>,
      IEquidistantPriceChannelMessageStrategy
{
    protected override CreateEquidistantPriceChannelMessage CreateMessageToCreateUIThreadDrawing(IMainThreadEquidistantPriceChannel drawing)
    {
        // The prototype flag is a type test, true only when the main drawing also implements
        // IMainThreadDrawingPrototype; none of the update methods below change it afterwards.
        return new CreateEquidistantPriceChannelMessage(drawing.InstanceId, drawing.OriginalDrawingId, drawing.StartPoint.Clone(),
            drawing.EndPoint.Clone(), drawing.Distance, drawing is IMainThreadDrawingPrototype);
    }

    protected override UIThreadEquidistantPriceChannel CreateUIThreadDrawing(CreateEquidistantPriceChannelMessage message)
    {
        return new UIThreadEquidistantPriceChannel(message.DrawingId, message.OriginalDrawingId, message.StartPoint, message.EndPoint,
            message.DistanceInPrice, message.IsPrototype);
    }

    protected override UpdateUIThreadEquidistantPriceChannelSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(IMainThreadEquidistantPriceChannel drawing)
    {
        // Arguments are positional, so their order must match the message constructor; swapping
        // two values of the same type would still compile.
        return new UpdateUIThreadEquidistantPriceChannelSettingsMessage(drawing.InstanceId,
            drawing.Argb,
            drawing.OpacityPercent,
            drawing.LineDash,
            drawing.LineWidth,
            drawing.ShowAngle,
            drawing.ExtendToInfinity,
            drawing.IsLocked,
            drawing.MagnetType);
    }

    protected override void UpdateUIThreadDrawingSettings(UIThreadEquidistantPriceChannel drawing, UpdateUIThreadEquidistantPriceChannelSettingsMessage message)
    {
        drawing.Argb = message.Argb;
        drawing.OpacityPercent = message.OpacityPercent;
        drawing.LineDash = message.LineDash;
        drawing.LineWidth = message.LineWidth;
        drawing.ShowAngle = message.ShowAngle;
        drawing.ExtendToInfinity = message.ExtendToInfinity;
        drawing.IsLocked = message.IsLocked;
        drawing.MagnetType = message.MagnetType;
    }

    protected override UpdateUIThreadEquidistantPriceChannelPointsMessage CreateUpdateUIThreadDrawingPointsMessage(IMainThreadEquidistantPriceChannel drawing)
    {
        return new UpdateUIThreadEquidistantPriceChannelPointsMessage(drawing.InstanceId, drawing.StartPoint.Clone(), drawing.EndPoint.Clone(),
            drawing.Distance);
    }

    protected override void UpdateUIThreadDrawingPoints(UIThreadEquidistantPriceChannel drawing, UpdateUIThreadEquidistantPriceChannelPointsMessage message)
    {
        // The UI drawing takes the message's point objects as its own, unlike the main-thread
        // update below, which writes into existing points.
        drawing.StartPoint = message.StartPoint;
        drawing.EndPoint = message.EndPoint;
        drawing.DistanceInPrice = message.DistanceInPrice;
    }

    protected override UpdateMainThreadEquidistantPriceChannelMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadEquidistantPriceChannel drawing)
    {
        return new UpdateMainThreadEquidistantPriceChannelMessage(drawing.DrawingId, drawing.StartPoint.Clone(), drawing.EndPoint.Clone(),
            drawing.DistanceInPrice);
    }

    protected override void UpdateMainThreadDrawingPoints(IMainThreadEquidistantPriceChannel drawing, UpdateMainThreadEquidistantPriceChannelMessage message)
    {
        // Only Price and DateTime are copied into the main drawing's existing points; for example,
        // moving the start to price 101.5 with Distance 2.0 leaves the same StartPoint object
        // holding 101.5 and sets Distance to 2.0.
        drawing.StartPoint.Price = message.StartPoint.Price;
        drawing.StartPoint.DateTime = message.StartPoint.DateTime;
        drawing.EndPoint.Price = message.EndPoint.Price;
        drawing.EndPoint.DateTime = message.EndPoint.DateTime;
        drawing.Distance = message.DistanceInPrice;
    }
}
