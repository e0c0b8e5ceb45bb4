/*
 * Converts a Fibonacci arc between its main-thread form (IMainThreadFibonacciArc) and its
 * UI-thread form (UIThreadFibonacciArc) by building and applying messages. It supplies the
 * arc-specific overrides that DrawingTypeMessageHandlerBase calls. Creation, settings and point
 * messages are built from the main-thread drawing and applied to the UI-thread one. Only point
 * changes travel back the other way. Every outgoing message carries Clone() results of the start
 * and end points, not the drawing's own point objects.
 */
using Mobile.Domain.Extensions;
using System.Linq;
using Core.Container;
using Mobile.Domain.Drawings.FibonacciArc;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciArc;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// Exported through the container attribute under IFibonacciArcMessageStrategy, the interface this
/// handler is registered as.
/// </summary>
[Export(typeof(IFibonacciArcMessageStrategy))]
public sealed class FibonacciArcMessageStrategy : DrawingTypeMessageHandlerBase<
    UIThreadFibonacciArc,
    IMainThreadFibonacciArc,
    CreateFibonacciArcMessage,
    UpdateUIThreadFibonacciArcSettingsMessage,
    UpdateMainThreadFibonacciArcMessage,
    UpdateUIThreadFibonacciArcPointsMessage
>, IFibonacciArcMessageStrategy
{
    protected override void UpdateUIThreadDrawingPoints(UIThreadFibonacciArc uiThreadDrawing, UpdateUIThreadFibonacciArcPointsMessage message)
    {
        // The UI drawing keeps the message's point instances as they are; this method makes no
        // further copy.
        uiThreadDrawing.StartPoint = message.StartPoint;
        uiThreadDrawing.EndPoint = message.EndPoint;
    }

    protected override UpdateUIThreadFibonacciArcPointsMessage CreateUpdateUIThreadDrawingPointsMessage(IMainThreadFibonacciArc mainThreadDrawing)
    {
        return new UpdateUIThreadFibonacciArcPointsMessage(mainThreadDrawing.InstanceId, mainThreadDrawing.StartPoint.Clone(), mainThreadDrawing.EndPoint.Clone());
    }

    protected override CreateFibonacciArcMessage CreateMessageToCreateUIThreadDrawing(IMainThreadFibonacciArc drawing)
    {
        // IsPrototype comes from a type test: it is true only when the main-thread drawing also
        // implements IMainThreadDrawingPrototype.
        return new CreateFibonacciArcMessage(drawing.InstanceId, drawing.OriginalDrawingId, drawing.StartPoint.Clone(), drawing.EndPoint.Clone(), drawing is Domain.Drawings.IMainThreadDrawingPrototype);
    }

    protected override UIThreadFibonacciArc CreateUIThreadDrawing(CreateFibonacciArcMessage message)
    {
        return new UIThreadFibonacciArc(message.DrawingId, message.OriginalDrawingId, message.StartPoint, message.EndPoint, message.IsPrototype);
    }

    protected override UpdateUIThreadFibonacciArcSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(IMainThreadFibonacciArc drawing)
    {
        // Only levels with IsDisplayed set are sent, in their original order. For example, three
        // levels with the middle one hidden give a two-element array, and if every level is hidden
        // the array is empty. Unlike the other Fibonacci settings messages, the arc's carries no
        // ShowPrices flag.
        return new UpdateUIThreadFibonacciArcSettingsMessage(
            drawing.InstanceId,
            drawing.Levels
                .Where(l => l.IsDisplayed)
                .Select(l => new UIThreadDrawingLevel(l.Percentage, l.LineDash, l.LineWidth, l.Argb)).ToArray(),
            drawing.OpacityPercent,
            drawing.Argb,
            drawing.LineDash,
            drawing.LineWidth,
            drawing.IsLocked,
            drawing.MagnetType
        );
    }

    protected override void UpdateUIThreadDrawingSettings(UIThreadFibonacciArc drawing, UpdateUIThreadFibonacciArcSettingsMessage message)
    {
        // The whole Levels array is replaced by the message's array rather than merged with the
        // old one.
        drawing.Levels = message.Levels;
        drawing.OpacityPercent = message.OpacityPercent;
        drawing.Argb = message.Argb;
        drawing.LineDash = message.LineDash;
        drawing.LineWidth = message.LineWidth;
        drawing.IsLocked = message.IsLocked;
        drawing.MagnetType = message.MagnetType;
    }

    protected override UpdateMainThreadFibonacciArcMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadFibonacciArc drawing)
    {
        return new UpdateMainThreadFibonacciArcMessage(
            drawing.DrawingId,
            drawing.StartPoint.Clone(),
            drawing.EndPoint.Clone()
        );
    }

    /// <summary>
    /// The main drawing keeps its own point objects and only their Price and DateTime are
    /// overwritten, so any other members of those points stay unchanged.
    /// </summary>
    protected override void UpdateMainThreadDrawingPoints(IMainThreadFibonacciArc drawing, UpdateMainThreadFibonacciArcMessage message)
    {
        drawing.StartPoint.Price = message.StartPoint.Price;
        drawing.StartPoint.DateTime = message.StartPoint.DateTime;

        drawing.EndPoint.Price = message.EndPoint.Price;
        drawing.EndPoint.DateTime = message.EndPoint.DateTime;
    }
}
