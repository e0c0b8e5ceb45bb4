/*
 * Builds the messages that carry drawing changes between the main and UI threads. Type-specific
 * messages (create, settings, points) are delegated: the drawing's type is mapped with
 * ToUITreadDrawingType, and the provider returns that type's handler, such as the vertical line
 * strategy. Selection and delete messages are built here directly, because they need only an id
 * and the selected shape. Messages toward the UI thread are keyed by the main drawing's
 * InstanceId, and messages toward the main thread by the UI copy's DrawingId.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;

[Export(InstanceKind.Return, typeof(IDrawingMessageFactory))]
public sealed class DrawingMessageFactory : IDrawingMessageFactory
{
	private readonly IMessageHandlerProvider _messageHandlerProvider;

	public DrawingMessageFactory(IMessageHandlerProvider messageHandlerProvider)
	{
		_messageHandlerProvider = messageHandlerProvider;
	}

	public ICreateDrawingMessage NewCreateDrawingMessage(IMainThreadDrawing drawing)
	{
		var drawingType = drawing.DrawingType.ToUITreadDrawingType();
		var handler = _messageHandlerProvider.GetHandler(drawingType);
		return handler.NewCreateDrawingMessage(drawing);
	}

	public IUpdateUIThreadDrawingSettingsMessage NewUpdateUiThreadDrawingSettingsMessage(IMainThreadDrawing drawing)
	{
		var drawingType = drawing.DrawingType.ToUITreadDrawingType();
		var handler = _messageHandlerProvider.GetHandler(drawingType);
		return handler.NewUpdateUIThreadDrawingSettingsMessage(drawing);
	}

	public UpdateUiThreadDrawingSelectedShapeMessage NewUpdateUiThreadDrawingSelectedShapeMessage(IMainThreadDrawing mainThreadDrawing) =>
		new(mainThreadDrawing.InstanceId, mainThreadDrawing.SelectedShape);

	public UpdateMainThreadDrawingSelectedShapeMessage NewUpdateMainThreadSelectedShapeMessage(IUIThreadDrawing uiThreadDrawing) =>
		new(uiThreadDrawing.DrawingId, uiThreadDrawing.SelectedShape);

	public IUpdateUIThreadDrawingPointsMessage NewUpdateDrawingPointsMessage(IMainThreadDrawing mainThreadDrawing)
	{
		var drawingType = mainThreadDrawing.DrawingType.ToUITreadDrawingType();
		var handler = _messageHandlerProvider.GetHandler(drawingType);
		return handler.NewUpdateUIThreadDrawingPointsMessage(mainThreadDrawing);
	}

	public IDeleteUIThreadDrawingMessage NewDeleteDrawingMessage(IMainThreadDrawing drawing) =>
		new DeleteUIThreadDrawingMessage(drawing.InstanceId);

	public IUpdateMainThreadDrawingPointsMessage NewUpdateMainThreadDrawingPointsMessage(IUIThreadDrawing uiThreadDrawing) =>
		_messageHandlerProvider.GetHandler(uiThreadDrawing.DrawingType).NewUpdateMainThreadDrawingPointsMessage(uiThreadDrawing);
}
