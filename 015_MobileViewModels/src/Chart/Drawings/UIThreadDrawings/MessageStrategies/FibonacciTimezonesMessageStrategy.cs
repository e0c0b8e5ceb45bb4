/*
 * Translates a Fibonacci time-zones drawing between its main-thread form
 * (IMainThreadFibonacciTimezones) and its UI-thread form (UIThreadFibonacciTimezones) by filling
 * in the hooks of DrawingTypeMessageHandlerBase. Each Create method builds a message from a
 * drawing on one side, and the matching Update or CreateUIThreadDrawing method applies that
 * message on the other side. Points travel in both directions. Creation and settings messages are
 * built only from the main-thread drawing. The class declares no fields, so each override depends
 * only on its arguments.
 */
using Mobile.Domain.Extensions;
using System.Linq;
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciTimezones;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

[Export(InstanceKind.SingleInstance, typeof(IFibonacciTimezonesMessageStrategy))]
public sealed class FibonacciTimezonesMessageStrategy
    : DrawingTypeMessageHandlerBase<UIThreadFibonacciTimezones, Domain.Drawings.FibonacciTimezones.IMainThreadFibonacciTimezones,
        CreateFibonacciTimezonesMessage, UpdateUIThreadFibonacciTimezonesSettingsMessage, UpdateMainThreadFibonacciTimezonesMessage,
        UpdateUIThreadFibonacciTimezonesPointsMessage>,
      IFibonacciTimezonesMessageStrategy
{
    /// <summary>
    /// Replaces the UI drawing's point references with the ones carried by the message.
    /// UpdateMainThreadDrawingPoints works differently: it writes values into points that already
    /// exist.
    /// </summary>
    protected override void UpdateUIThreadDrawingPoints(UIThreadFibonacciTimezones uiThreadDrawing, UpdateUIThreadFibonacciTimezonesPointsMessage message)
    {
        uiThreadDrawing.StartPoint = message.StartPoint;
        uiThreadDrawing.EndPoint = message.EndPoint;
    }

    /// <summary>
    /// Both points are passed through Clone instead of being placed in the message as they are, as
    /// in every message built in this class.
    /// </summary>
    protected override UpdateUIThreadFibonacciTimezonesPointsMessage CreateUpdateUIThreadDrawingPointsMessage(Domain.Drawings.FibonacciTimezones.IMainThreadFibonacciTimezones mainThreadDrawing)
    {
        return new UpdateUIThreadFibonacciTimezonesPointsMessage(mainThreadDrawing.InstanceId,
            mainThreadDrawing.StartPoint.Clone(),
            mainThreadDrawing.EndPoint.Clone());
    }

    /// <summary>
    /// IsPrototype is not a stored property. It is true when the main-thread drawing also
    /// implements IMainThreadDrawingPrototype.
    /// </summary>
    protected override CreateFibonacciTimezonesMessage CreateMessageToCreateUIThreadDrawing(Domain.Drawings.FibonacciTimezones.IMainThreadFibonacciTimezones drawing)
    {
        return new CreateFibonacciTimezonesMessage(drawing.InstanceId, drawing.OriginalDrawingId,
            drawing.StartPoint.Clone(),
            drawing.EndPoint.Clone(),
            drawing is Domain.Drawings.IMainThreadDrawingPrototype);
    }

    protected override UIThreadFibonacciTimezones CreateUIThreadDrawing(CreateFibonacciTimezonesMessage message)
    {
        return new UIThreadFibonacciTimezones(message.DrawingId,
            message.OriginalDrawingId,
            message.StartPoint,
            message.EndPoint,
            message.IsPrototype);
    }

    /// <summary>
    /// Hidden levels are dropped here, not on the UI side. For example, levels whose IsDisplayed
    /// values are true, false, true yield a two-element array holding the first and third, each
    /// reduced to percentage, dash, width and colour.
    /// </summary>
    protected override UpdateUIThreadFibonacciTimezonesSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(Domain.Drawings.FibonacciTimezones.IMainThreadFibonacciTimezones drawing)
    {
        var levels = drawing.Levels
            .Where(l => l.IsDisplayed)
            .Select(l => new UIThreadDrawingLevel(l.Percentage, l.LineDash, l.LineWidth, l.Argb))
            .ToArray();


        return new UpdateUIThreadFibonacciTimezonesSettingsMessage(drawing.InstanceId,
            levels,
            drawing.OpacityPercent,
            drawing.Argb,
            drawing.LineDash,
            drawing.LineWidth,
            drawing.IsLocked,
            drawing.MagnetType);
    }

    protected override void UpdateUIThreadDrawingSettings(UIThreadFibonacciTimezones drawing, UpdateUIThreadFibonacciTimezonesSettingsMessage message)
    {
        // Levels is replaced as a whole array, so the UI drawing holds exactly the levels that
        // were displayed when the message was built.
        drawing.Levels = message.Levels;
        drawing.Argb = message.Argb;
        drawing.LineDash = message.LineDash;
        drawing.LineWidth = message.LineWidth;
        drawing.IsLocked = message.IsLocked;
        drawing.MagnetType = message.MagnetType;
        drawing.OpacityPercent = message.OpacityPercent;
    }

    protected override UpdateMainThreadFibonacciTimezonesMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadFibonacciTimezones drawing)
    {
        return new UpdateMainThreadFibonacciTimezonesMessage(drawing.DrawingId,
            drawing.StartPoint.Clone(),
            drawing.EndPoint.Clone());
    }

    /// <summary>
    /// Copies Price and DateTime into the drawing's existing StartPoint and EndPoint objects
    /// instead of swapping in the message's points. Anything that holds those point objects
    /// therefore sees the new values.
    /// </summary>
    protected override void UpdateMainThreadDrawingPoints(Domain.Drawings.FibonacciTimezones.IMainThreadFibonacciTimezones drawing, UpdateMainThreadFibonacciTimezonesMessage message)
    {
        drawing.StartPoint.Price = message.StartPoint.Price;
        drawing.StartPoint.DateTime = message.StartPoint.DateTime;
        drawing.EndPoint.Price = message.EndPoint.Price;
        drawing.EndPoint.DateTime = message.EndPoint.DateTime;
    }
}
