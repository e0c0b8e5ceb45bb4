/*
 * Translates a pitchfork between its main-thread form (IMainThreadPitchfork) and its UI-thread
 * form (UIThreadPitchfork) through the hooks of DrawingTypeMessageHandlerBase. Its geometry is
 * three chart points, A, B and C. All three travel together in every creation and point message,
 * each passed through Clone. Settings follow the Fibonacci pattern of sending only displayed
 * levels, and also carry the PitchforkType.
 */
using Mobile.Domain.Extensions;
using System.Linq;
using Core.Container;
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Pitchfork;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

[Export(InstanceKind.SingleInstance, typeof(IPitchforkMessageStrategy))]
public sealed class PitchforkMessageStrategy
    : DrawingTypeMessageHandlerBase<UIThreadPitchfork, IMainThreadPitchfork,
        CreatePitchforkMessage, UpdateUIThreadPitchforkSettingsMessage, UpdateMainThreadPitchforkMessage,
        UpdateUIThreadPitchforkPointsMessage>,
      IPitchforkMessageStrategy
{
    /// <summary>
    /// Replaces all three point references together, so in this call A, B and C come from the same
    /// message.
    /// </summary>
    protected override void UpdateUIThreadDrawingPoints(UIThreadPitchfork uiThreadDrawing, UpdateUIThreadPitchforkPointsMessage message)
    {
        uiThreadDrawing.PointA = message.PointA;
        uiThreadDrawing.PointB = message.PointB;
        uiThreadDrawing.PointC = message.PointC;
    }

    protected override UpdateUIThreadPitchforkPointsMessage CreateUpdateUIThreadDrawingPointsMessage(IMainThreadPitchfork mainThreadDrawing)
    {
        return new UpdateUIThreadPitchforkPointsMessage(mainThreadDrawing.InstanceId,
            mainThreadDrawing.PointA.Clone(),
            mainThreadDrawing.PointB.Clone(),
            mainThreadDrawing.PointC.Clone());
    }

    protected override CreatePitchforkMessage CreateMessageToCreateUIThreadDrawing(IMainThreadPitchfork drawing)
    {
        // IsPrototype comes from a type test: true when the drawing also implements
        // IMainThreadDrawingPrototype.
        return new CreatePitchforkMessage(drawing.InstanceId, drawing.OriginalDrawingId,
            drawing.PointA.Clone(),
            drawing.PointB.Clone(),
            drawing.PointC.Clone(),
            drawing is Domain.Drawings.IMainThreadDrawingPrototype);
    }

    protected override UIThreadPitchfork CreateUIThreadDrawing(CreatePitchforkMessage message)
    {
        return new UIThreadPitchfork(message.DrawingId,
            message.OriginalDrawingId,
            message.PointA,
            message.PointB,
            message.PointC,
            message.IsPrototype);
    }

    /// <summary>
    /// Only levels with IsDisplayed set are sent. With four levels of which one is hidden, the
    /// message carries three UIThreadDrawingLevel entries, in their original order.
    /// </summary>
    protected override UpdateUIThreadPitchforkSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(IMainThreadPitchfork drawing)
    {
        var levels = drawing.Levels
            .Where(l => l.IsDisplayed)
            .Select(l => new UIThreadDrawingLevel(l.Percentage, l.LineDash, l.LineWidth, l.Argb))
            .ToArray();

        return new UpdateUIThreadPitchforkSettingsMessage(drawing.InstanceId,
            drawing.PitchforkType, 
            levels,
            drawing.OpacityPercent,
            drawing.Argb,
            drawing.LineDash,
            drawing.LineWidth,
            drawing.IsLocked,
            drawing.MagnetType);
    }

    /// <summary>
    /// Levels and PitchforkType arrive in one message and are set in the same call, alongside the
    /// line style, lock and magnet settings.
    /// </summary>
    protected override void UpdateUIThreadDrawingSettings(UIThreadPitchfork drawing, UpdateUIThreadPitchforkSettingsMessage message)
    {
        drawing.Levels = message.Levels;
        drawing.PitchforkType = message.PitchforkType;
        drawing.Argb = message.Argb;
        drawing.LineDash = message.LineDash;
        drawing.LineWidth = message.LineWidth;
        drawing.IsLocked = message.IsLocked;
        drawing.MagnetType = message.MagnetType;
        drawing.OpacityPercent = message.OpacityPercent;
    }

    protected override UpdateMainThreadPitchforkMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadPitchfork drawing)
    {
        return new UpdateMainThreadPitchforkMessage(drawing.DrawingId,
            drawing.PointA.Clone(),
            drawing.PointB.Clone(),
            drawing.PointC.Clone());
    }

    /// <summary>
    /// Writes Price and DateTime into the existing PointA, PointB and PointC objects rather than
    /// replacing them, so the main-thread drawing keeps its own point instances. The UI side, by
    /// contrast, swaps the references.
    /// </summary>
    protected override void UpdateMainThreadDrawingPoints(IMainThreadPitchfork drawing, UpdateMainThreadPitchforkMessage message)
    {
        drawing.PointA.Price = message.PointA.Price;
        drawing.PointA.DateTime = message.PointA.DateTime;

        drawing.PointB.Price = message.PointB.Price;
        drawing.PointB.DateTime = message.PointB.DateTime;

        drawing.PointC.Price = message.PointC.Price;
        drawing.PointC.DateTime = message.PointC.DateTime;
    }
}
