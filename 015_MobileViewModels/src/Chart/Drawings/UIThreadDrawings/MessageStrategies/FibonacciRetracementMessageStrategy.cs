/*
 * Converts a Fibonacci retracement between its main-thread form (IMainThreadFibonacciRetracement)
 * and its UI-thread form (UIThreadFibonacciRetracement) by creating and applying messages. The
 * class supplies the retracement-specific overrides of DrawingTypeMessageHandlerBase. Creation and
 * settings messages are built from the main-thread drawing, using its InstanceId and cloned start
 * and end points. Point edits on the UI drawing are packed with its DrawingId. They are then
 * written field by field onto the main drawing's points.
 */
using Mobile.Domain.Extensions;
using System.Linq;
using Core.Container;
using Mobile.Domain.Drawings.FibonacciRetracement;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciRetracement;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies
{
    /// <summary>
    /// Exported through the container attribute under IFibonacciRetracementMessageStrategy.
    /// </summary>
    [Export(typeof(IFibonacciRetracementMessageStrategy))]
    public sealed class FibonacciRetracementMessageStrategy : DrawingTypeMessageHandlerBase<
        UIThreadFibonacciRetracement,
        IMainThreadFibonacciRetracement,
        CreateFibonacciRetracementMessage,
        UpdateUIThreadFibonacciRetracementSettingsMessage,
        UpdateMainThreadFibonacciRetracementMessage,
        UpdateUIThreadFibonacciRetracementPointsMessage
    >, IFibonacciRetracementMessageStrategy
    {
        protected override void UpdateUIThreadDrawingPoints(UIThreadFibonacciRetracement uiThreadDrawing, UpdateUIThreadFibonacciRetracementPointsMessage message)
        {
            // Assigns the message's point objects directly, so the UI drawing holds those same
            // instances afterwards.
            uiThreadDrawing.StartPoint = message.StartPoint;
            uiThreadDrawing.EndPoint = message.EndPoint;
        }

        protected override UpdateUIThreadFibonacciRetracementPointsMessage CreateUpdateUIThreadDrawingPointsMessage(IMainThreadFibonacciRetracement mainThreadDrawing)
        {
            return new UpdateUIThreadFibonacciRetracementPointsMessage(mainThreadDrawing.InstanceId, mainThreadDrawing.StartPoint.Clone(), mainThreadDrawing.EndPoint.Clone());
        }

        protected override CreateFibonacciRetracementMessage CreateMessageToCreateUIThreadDrawing(IMainThreadFibonacciRetracement drawing)
        {
            // Besides the ids and cloned points, the message records whether the drawing is a
            // prototype, tested by its implementing IMainThreadDrawingPrototype.
            return new CreateFibonacciRetracementMessage(drawing.InstanceId, drawing.OriginalDrawingId, drawing.StartPoint.Clone(), drawing.EndPoint.Clone(), drawing is Domain.Drawings.IMainThreadDrawingPrototype);
        }

        protected override UIThreadFibonacciRetracement CreateUIThreadDrawing(CreateFibonacciRetracementMessage message)
        {
            return new UIThreadFibonacciRetracement(message.DrawingId, message.OriginalDrawingId, message.StartPoint, message.EndPoint, message.IsPrototype);
        }

        protected override UpdateUIThreadFibonacciRetracementSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(IMainThreadFibonacciRetracement drawing)
        {
            // Levels whose IsDisplayed flag is false are left out, and the rest keep their order.
            // For example, five levels with two hidden give a three-element array. Each is reduced
            // to Percentage, LineDash, LineWidth and Argb, and the settings also carry ShowPrices
            // and opacity.
            return new UpdateUIThreadFibonacciRetracementSettingsMessage(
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

        protected override void UpdateUIThreadDrawingSettings(UIThreadFibonacciRetracement drawing, UpdateUIThreadFibonacciRetracementSettingsMessage message)
        {
            // Every field is overwritten from the message, including the whole Levels array;
            // nothing is merged with the previous settings.
            drawing.Levels = message.Levels;
            drawing.ShowPrices = message.ShowPrices;
            drawing.Argb = message.Argb;
            drawing.LineDash = message.LineDash;
            drawing.LineWidth = message.LineWidth;
            drawing.IsLocked = message.IsLocked;
            drawing.MagnetType = message.MagnetType;
            drawing.OpacityPercent = message.OpacityPercent;
        }

        protected override UpdateMainThreadFibonacciRetracementMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadFibonacciRetracement drawing)
        {
            // Clones of the UI drawing's points are sent under its DrawingId, so later edits on
            // the UI side do not reach the message through these point objects.
            return new UpdateMainThreadFibonacciRetracementMessage(
                drawing.DrawingId,
                drawing.StartPoint.Clone(),
                drawing.EndPoint.Clone()
            );
        }

        protected override void UpdateMainThreadDrawingPoints(IMainThreadFibonacciRetracement drawing, UpdateMainThreadFibonacciRetracementMessage message)
        {
            // The main drawing's start and end point objects are kept and only their Price and
            // DateTime values change, so any other data on those points is preserved.
            drawing.StartPoint.Price = message.StartPoint.Price;
            drawing.StartPoint.DateTime = message.StartPoint.DateTime;

            drawing.EndPoint.Price = message.EndPoint.Price;
            drawing.EndPoint.DateTime = message.EndPoint.DateTime;
        }
    }
}
