/*
 * Converts a triangle between its main-thread and UI-thread forms for
 * DrawingTypeMessageHandlerBase. Its vertices keep the names PointA, PointB and PointC on both
 * sides, so no point renaming happens. The main drawing yields create, settings and points
 * messages for the UI drawing. A UI edit returns the three vertices, which are written into the
 * main drawing's existing points. Settings, including fill colour and fill opacity, travel only
 * from main to UI.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Fillable.Triangle;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Triangle;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// Exported as a single instance under ITriangleMessageStrategy, so it is requested through that
/// interface rather than through the class.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(ITriangleMessageStrategy))]
public sealed class TriangleMessageStrategy
    : DrawingTypeMessageHandlerBase<UIThreadTriangle, IMainThreadTriangle, CreateTriangleMessage, UpdateUIThreadTriangleSettingsMessage,
        UpdateMainThreadTriangleMessage, UpdateUIThreadTrianglePointsMessage>,
      ITriangleMessageStrategy
{
    protected override CreateTriangleMessage CreateMessageToCreateUIThreadDrawing(IMainThreadTriangle drawing)
    {
        // IsPrototype comes from a type test on the main drawing, not from a stored flag.
        return new CreateTriangleMessage(drawing.InstanceId, drawing.OriginalDrawingId,
            drawing.PointA.Clone(),
            drawing.PointB.Clone(),
            drawing.PointC.Clone(),
            drawing is IMainThreadDrawingPrototype);
    }

    protected override UIThreadTriangle CreateUIThreadDrawing(CreateTriangleMessage message)
    {
        return new UIThreadTriangle(message.DrawingId, message.OriginalDrawingId, message.PointA, message.PointB, message.PointC,
            message.IsPrototype);
    }

    protected override UpdateUIThreadTriangleSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(IMainThreadTriangle drawing)
    {
        // These arguments are positional, in the order line colour, dash, width, opacity, lock,
        // magnet, fill colour, fill opacity; that order must match the message's constructor.
        return new UpdateUIThreadTriangleSettingsMessage(drawing.InstanceId,
            drawing.Argb,
            drawing.LineDash,
            drawing.LineWidth,
            drawing.OpacityPercent,
            drawing.IsLocked,
            drawing.MagnetType,
            drawing.FillArgb,
            drawing.FillOpacityPercent);
    }

    protected override void UpdateUIThreadDrawingSettings(UIThreadTriangle drawing, UpdateUIThreadTriangleSettingsMessage message)
    {
        drawing.Argb = message.Argb;
        drawing.LineDash = message.LineDash;
        drawing.LineWidth = message.LineWidth;
        drawing.OpacityPercent = message.OpacityPercent;
        drawing.IsLocked = message.IsLocked;
        drawing.MagnetType = message.MagnetType;
        drawing.FillArgb = message.FillArgb;
        drawing.FillOpacityPercent = message.FillOpacityPercent;
    }

    protected override UpdateUIThreadTrianglePointsMessage CreateUpdateUIThreadDrawingPointsMessage(IMainThreadTriangle drawing)
    {
        return new UpdateUIThreadTrianglePointsMessage(drawing.InstanceId, drawing.PointA.Clone(), drawing.PointB.Clone(), drawing.PointC.Clone());
    }

    protected override void UpdateUIThreadDrawingPoints(UIThreadTriangle drawing, UpdateUIThreadTrianglePointsMessage message)
    {
        // References from the message replace the UI vertices outright.
        drawing.PointA = message.PointA;
        drawing.PointB = message.PointB;
        drawing.PointC = message.PointC;
    }

    protected override UpdateMainThreadTriangleMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadTriangle drawing)
    {
        return new UpdateMainThreadTriangleMessage(drawing.DrawingId, drawing.PointA.Clone(), drawing.PointB.Clone(), drawing.PointC.Clone());
    }

    protected override void UpdateMainThreadDrawingPoints(IMainThreadTriangle drawing, UpdateMainThreadTriangleMessage message)
    {
        // Each vertex is updated field by field; for example, moving only B to price 75.4 still
        // rewrites A and C with their unchanged values from the message.
        drawing.PointA.Price = message.PointA.Price;
        drawing.PointA.DateTime = message.PointA.DateTime;
        drawing.PointB.Price = message.PointB.Price;
        drawing.PointB.DateTime = message.PointB.DateTime;
        drawing.PointC.Price = message.PointC.Price;
        drawing.PointC.DateTime = message.PointC.DateTime;
    }
}
