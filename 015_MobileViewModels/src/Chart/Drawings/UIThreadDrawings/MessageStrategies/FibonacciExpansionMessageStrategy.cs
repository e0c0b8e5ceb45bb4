/*
 * Converts a Fibonacci expansion between its main-thread form (IMainThreadFibonacciExpansion) and
 * its UI-thread form (UIThreadFibonacciExpansion), which are defined by three points A, B and C.
 * It builds messages from one side and applies them to the other, filling in the hooks of
 * DrawingTypeMessageHandlerBase. Settings and creation data flow from the main thread to the UI
 * thread, while point edits flow in both directions. All three points are passed as Clone()
 * results in every outgoing message.
 */
using Mobile.Domain.Extensions;
using System.Linq;
using Core.Container;
using Mobile.Domain.Drawings.FibonacciExpansion;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciExpansion;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// Exported through the container attribute under IFibonacciExpansionMessageStrategy.
/// </summary>
[Export(typeof(IFibonacciExpansionMessageStrategy))]
public sealed class FibonacciExpansionMessageStrategy : DrawingTypeMessageHandlerBase<
    UIThreadFibonacciExpansion,
    IMainThreadFibonacciExpansion,
    CreateFibonacciExpansionMessage,
    UpdateUIThreadFibonacciExpansionSettingsMessage,
    UpdateMainThreadFibonacciExpansionMessage,
    UpdateUIThreadFibonacciExpansionPointsMessage
>, IFibonacciExpansionMessageStrategy
{
    protected override void UpdateUIThreadDrawingPoints(UIThreadFibonacciExpansion uiThreadDrawing, UpdateUIThreadFibonacciExpansionPointsMessage message)
    {
        // All three points are taken by reference from the message; a message missing one of them
        // would leave that point assigned to whatever the message holds.
        uiThreadDrawing.APoint = message.APoint;
        uiThreadDrawing.BPoint = message.BPoint;
        uiThreadDrawing.CPoint = message.CPoint;
    }

    protected override UpdateUIThreadFibonacciExpansionPointsMessage CreateUpdateUIThreadDrawingPointsMessage(IMainThreadFibonacciExpansion mainThreadDrawing)
    {
        return new UpdateUIThreadFibonacciExpansionPointsMessage(mainThreadDrawing.InstanceId, mainThreadDrawing.APoint.Clone(), mainThreadDrawing.BPoint.Clone(), mainThreadDrawing.CPoint.Clone());
    }

    protected override CreateFibonacciExpansionMessage CreateMessageToCreateUIThreadDrawing(IMainThreadFibonacciExpansion drawing)
    {
        // The message is keyed by the main drawing's InstanceId and keeps OriginalDrawingId
        // alongside it. IsPrototype is true only if the drawing also implements
        // IMainThreadDrawingPrototype.
        return new CreateFibonacciExpansionMessage(drawing.InstanceId, drawing.OriginalDrawingId, drawing.APoint.Clone(), drawing.BPoint.Clone(), drawing.CPoint.Clone(), drawing is Domain.Drawings.IMainThreadDrawingPrototype);
    }

    protected override UIThreadFibonacciExpansion CreateUIThreadDrawing(CreateFibonacciExpansionMessage message)
    {
        return new UIThreadFibonacciExpansion(message.DrawingId, message.OriginalDrawingId, message.APoint, message.BPoint, message.CPoint, message.IsPrototype);
    }

    protected override UpdateUIThreadFibonacciExpansionSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(IMainThreadFibonacciExpansion drawing)
    {
        // Hidden levels (IsDisplayed false) are dropped before projection, so the UI side never
        // sees them. Each remaining level keeps only its Percentage, LineDash, LineWidth and Argb.
        // ShowPrices is sent here, unlike in the arc's settings.
        return new UpdateUIThreadFibonacciExpansionSettingsMessage(
            drawing.InstanceId,
            drawing.Levels
                .Where(l => l.IsDisplayed)
                .Select(l => new UIThreadDrawingLevel(l.Percentage, l.LineDash, l.LineWidth, l.Argb)).ToArray(),
            drawing.OpacityPercent,
            drawing.ShowPrices,
            drawing.Argb,
            drawing.LineDash,
            drawing.LineWidth,
            drawing.IsLocked,
            drawing.MagnetType
        );
    }

    protected override void UpdateUIThreadDrawingSettings(UIThreadFibonacciExpansion drawing, UpdateUIThreadFibonacciExpansionSettingsMessage message)
    {
        // Each setting is copied from the message, and Levels is swapped in as a whole array.
        drawing.Levels = message.Levels;
        drawing.ShowPrices = message.ShowPrices;
        drawing.Argb = message.Argb;
        drawing.LineDash = message.LineDash;
        drawing.LineWidth = message.LineWidth;
        drawing.IsLocked = message.IsLocked;
        drawing.MagnetType = message.MagnetType;
        drawing.OpacityPercent = message.OpacityPercent;
    }

    protected override UpdateMainThreadFibonacciExpansionMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadFibonacciExpansion drawing)
    {
        // Going back toward the main thread, the UI drawing's DrawingId is what identifies the
        // drawing to update.
        return new UpdateMainThreadFibonacciExpansionMessage(
            drawing.DrawingId,
            drawing.APoint.Clone(),
            drawing.BPoint.Clone(),
            drawing.CPoint.Clone()
        );
    }

    protected override void UpdateMainThreadDrawingPoints(IMainThreadFibonacciExpansion drawing, UpdateMainThreadFibonacciExpansionMessage message)
    {
        // Each point is patched field by field (Price, then DateTime) so the main drawing's
        // existing point objects stay in place rather than being replaced.
        drawing.APoint.Price = message.APoint.Price;
        drawing.APoint.DateTime = message.APoint.DateTime;

        drawing.BPoint.Price = message.BPoint.Price;
        drawing.BPoint.DateTime = message.BPoint.DateTime;

        drawing.CPoint.Price = message.CPoint.Price;
        drawing.CPoint.DateTime = message.CPoint.DateTime;
    }
}
