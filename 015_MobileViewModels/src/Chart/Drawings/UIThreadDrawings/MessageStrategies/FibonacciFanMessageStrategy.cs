/*
 * Converts a Fibonacci fan between its main-thread form (IMainThreadFibonacciFan) and its
 * UI-thread form (UIThreadFibonacciFan) through messages, supplying the fan-specific steps of
 * DrawingTypeMessageHandlerBase. The fan has two independent level sets, price and time. Both sets
 * pass through one shared helper that keeps only displayed levels. Start and end points are sent
 * as Clone() results whenever a message is built. Point edits made on the UI thread are copied
 * back onto the main drawing's existing points.
 */
using Mobile.Domain.Extensions;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Drawings.FibonacciFan;
using Mobile.Domain.Drawings.Levels;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciFan;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// Exported through the container attribute under IFibonacciFanMessageStrategy.
/// </summary>
[Export(typeof(IFibonacciFanMessageStrategy))]
public sealed class FibonacciFanMessageStrategy : DrawingTypeMessageHandlerBase<
    UIThreadFibonacciFan,
    IMainThreadFibonacciFan,
    CreateFibonacciFanMessage,
    UpdateUIThreadFibonacciFanSettingsMessage,
    UpdateMainThreadFibonacciFanMessage,
    UpdateUIThreadFibonacciFanPointsMessage
>, IFibonacciFanMessageStrategy
{
    /// <summary>
    /// The message's point instances are stored directly on the UI drawing.
    /// </summary>
    protected override void UpdateUIThreadDrawingPoints(UIThreadFibonacciFan uiThreadDrawing, UpdateUIThreadFibonacciFanPointsMessage message)
    {
        uiThreadDrawing.StartPoint = message.StartPoint;
        uiThreadDrawing.EndPoint = message.EndPoint;
    }

    protected override UpdateUIThreadFibonacciFanPointsMessage CreateUpdateUIThreadDrawingPointsMessage(IMainThreadFibonacciFan mainThreadDrawing)
    {
        return new UpdateUIThreadFibonacciFanPointsMessage(mainThreadDrawing.InstanceId, mainThreadDrawing.StartPoint.Clone(), mainThreadDrawing.EndPoint.Clone());
    }

    protected override CreateFibonacciFanMessage CreateMessageToCreateUIThreadDrawing(IMainThreadFibonacciFan drawing)
    {
        // IsPrototype is derived from whether the drawing implements IMainThreadDrawingPrototype,
        // not read from a property.
        return new CreateFibonacciFanMessage(drawing.InstanceId, drawing.OriginalDrawingId, drawing.StartPoint.Clone(), drawing.EndPoint.Clone(), drawing is Domain.Drawings.IMainThreadDrawingPrototype);
    }

    protected override UIThreadFibonacciFan CreateUIThreadDrawing(CreateFibonacciFanMessage message)
    {
        return new UIThreadFibonacciFan(message.DrawingId, message.OriginalDrawingId, message.StartPoint, message.EndPoint, message.IsPrototype);
    }

    protected override UpdateUIThreadFibonacciFanSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(IMainThreadFibonacciFan drawing)
    {
        // PriceLevels and TimeLevels are filtered separately. For example, a fan with four price
        // levels, one of them hidden, and no displayed time levels sends three price levels and an
        // empty time array.
        return new UpdateUIThreadFibonacciFanSettingsMessage(
            drawing.InstanceId,
            CreateUIThreadDrawingLevels(drawing.PriceLevels),
            CreateUIThreadDrawingLevels(drawing.TimeLevels),
            drawing.OpacityPercent,
            drawing.Argb,
            drawing.LineDash,
            drawing.LineWidth,
            drawing.IsLocked,
            drawing.ShowPrices,
            drawing.MagnetType
        );
    }
    
    /// <summary>
    /// Keeps displayed levels in their input order and maps each to a UIThreadDrawingLevel holding
    /// only Percentage, LineDash, LineWidth and Argb. The result is an empty array when nothing is
    /// displayed.
    /// </summary>
    private static UIThreadDrawingLevel[] CreateUIThreadDrawingLevels(IEnumerable<IDrawingLevel> levels)
    {
        return levels
            .Where(l => l.IsDisplayed)
            .Select(l => new UIThreadDrawingLevel(l.Percentage, l.LineDash, l.LineWidth, l.Argb)).ToArray();
    }

    protected override void UpdateUIThreadDrawingSettings(UIThreadFibonacciFan drawing, UpdateUIThreadFibonacciFanSettingsMessage message)
    {
        // Both level arrays are replaced wholesale by the message's arrays.
        drawing.PriceLevels = message.PriceLevels;
        drawing.TimeLevels = message.TimeLevels;
        drawing.OpacityPercent = message.OpacityPercent;
        drawing.Argb = message.Argb;
        drawing.LineDash = message.LineDash;
        drawing.LineWidth = message.LineWidth;
        drawing.IsLocked = message.IsLocked;
        drawing.MagnetType = message.MagnetType;
        drawing.ShowPrices = message.ShowPrices;
    }

    protected override UpdateMainThreadFibonacciFanMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadFibonacciFan drawing)
    {
        // The drawing is addressed by its DrawingId, and both points are cloned before leaving the
        // UI thread.
        return new UpdateMainThreadFibonacciFanMessage(
            drawing.DrawingId,
            drawing.StartPoint.Clone(),
            drawing.EndPoint.Clone()
        );
    }

    protected override void UpdateMainThreadDrawingPoints(IMainThreadFibonacciFan drawing, UpdateMainThreadFibonacciFanMessage message)
    {
        // Only Price and DateTime are written into the main drawing's current point objects; the
        // objects themselves are not swapped.
        drawing.StartPoint.Price = message.StartPoint.Price;
        drawing.StartPoint.DateTime = message.StartPoint.DateTime;

        drawing.EndPoint.Price = message.EndPoint.Price;
        drawing.EndPoint.DateTime = message.EndPoint.DateTime;
    }
}
