/*
 * Keeps a vertical line's main-thread model (IVerticalLine) and its UI-thread copy
 * (UIThreadVerticalLine) in step, by filling in the generic base handler's overrides that build
 * and apply messages. Creation and settings messages go from main thread to UI thread, and point
 * messages go in both directions. A vertical line has a single point, its DateTime, so every point
 * message carries only an id and that DateTime.
 */
using Core.Tools.Threading.Asserts;
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.VerticalLine;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.VerticalLine;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

[Export(InstanceKind.Return, typeof(IVerticalLineMessageStrategy))]
public sealed class VerticalLineMessageStrategy : DrawingTypeMessageHandlerBase<UIThreadVerticalLine, IVerticalLine, 
	CreateVerticalLineMessage, UpdateUIThreadVerticalLineSettingsMessage, UpdateMainThreadVerticalLineMessage, UpdateUIThreadVerticalLinePointsMessage>, IVerticalLineMessageStrategy
{
	protected override void UpdateUIThreadDrawingPoints(UIThreadVerticalLine uiThreadDrawing, UpdateUIThreadVerticalLinePointsMessage message)
	{
		// Asserts the UI thread because this mutates the UI-thread copy; the builder below asserts
		// the main thread instead.
		ThreadAssert.IsUI();
		uiThreadDrawing.DateTime = message.DateTime;
	}

	protected override UpdateUIThreadVerticalLinePointsMessage CreateUpdateUIThreadDrawingPointsMessage(IVerticalLine mainThreadDrawing)
	{
		ThreadAssert.IsMain();
		return new UpdateUIThreadVerticalLinePointsMessage(
			mainThreadDrawing.InstanceId,
			mainThreadDrawing.DateTime);
	}

	protected override CreateVerticalLineMessage CreateMessageToCreateUIThreadDrawing(IVerticalLine drawing)
	{
		// The prototype flag is true only when the drawing also implements
		// IMainThreadDrawingPrototype.
		return new CreateVerticalLineMessage(
			drawing.InstanceId,
			drawing.OriginalDrawingId,
			drawing.DateTime,
			drawing is IMainThreadDrawingPrototype);
	}

	protected override UIThreadVerticalLine CreateUIThreadDrawing(CreateVerticalLineMessage message)
	{
		// The main drawing's InstanceId becomes the UI copy's DrawingId, which the reverse points
		// message later sends back as the key.
		return new UIThreadVerticalLine(message.DrawingId, message.OriginalDrawingId, message.DateTime, message.IsPrototype);
	}

	protected override UpdateUIThreadVerticalLineSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(IVerticalLine drawing)
	{
		return new UpdateUIThreadVerticalLineSettingsMessage(drawing.InstanceId, drawing.Argb, drawing.LineDash, drawing.LineWidth,
			drawing.OpacityPercent, drawing.IsLocked, drawing.MagnetType);
	}

	protected override void UpdateUIThreadDrawingSettings(UIThreadVerticalLine drawing, UpdateUIThreadVerticalLineSettingsMessage message)
	{
		drawing.Argb = message.Argb;
		drawing.LineDash = message.LineDash;
		drawing.LineWidth = message.LineWidth;
		// The message's Opacity lands in OpacityPercent.
		drawing.OpacityPercent = message.Opacity;
		drawing.IsLocked = message.IsLocked;
		drawing.MagnetType = message.MagnetType;
	}

	protected override UpdateMainThreadVerticalLineMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadVerticalLine drawing)
	{
		// Only DateTime is returned to the main thread; settings changes have no UI-to-main
		// message here.
		return new UpdateMainThreadVerticalLineMessage(
			drawing.DrawingId,
			drawing.DateTime);
	}

	protected override void UpdateMainThreadDrawingPoints(IVerticalLine drawing, UpdateMainThreadVerticalLineMessage message)
	{
		drawing.DateTime = message.DateTime;
	}

}
