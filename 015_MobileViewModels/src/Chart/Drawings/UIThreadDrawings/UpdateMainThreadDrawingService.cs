/*
 * Applies messages coming from the UI thread to the matching main-thread drawing, which is found
 * by comparing the message's DrawingId with each drawing's InstanceId in a linear scan. Point
 * updates go through the handler chosen for the message's drawing type. Selected-shape updates are
 * set on the drawing directly. A message whose drawing is not found is dropped without error.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

[Export(InstanceKind.InstancePerCompositionRoot, typeof(IUpdateMainThreadDrawingService))]
public sealed class UpdateMainThreadDrawingService : IUpdateMainThreadDrawingService
{
    private readonly IMainThreadDrawingRepository _drawingRepository;
    private readonly IMessageHandlerProvider _handlerProvider;

    public UpdateMainThreadDrawingService(IMainThreadDrawingRepository drawingRepository, IMessageHandlerProvider handlerProvider)
    {
        _drawingRepository = drawingRepository;
        _handlerProvider = handlerProvider;
    }

    public void UpdateDrawingPoints(IUpdateMainThreadDrawingPointsMessage message)
    {
        var mainThreadDrawing = _drawingRepository.Items.FirstOrDefault(d => message.DrawingId == d.InstanceId);
        if (mainThreadDrawing is null)
        {
            return;
        }

        // Order matters: the points are copied, then the original id is cleared, and only then is
        // the event raised, so listeners see the moved drawing with no original id.
        _handlerProvider.GetHandler(message.DrawingType).UpdateMainThreadDrawingPoints(mainThreadDrawing, message);
        mainThreadDrawing.NullifyOriginalDrawingId();
        mainThreadDrawing.RaisePointsUpdatedFromUIThread();
    }

    public void UpdateDrawingSelectedShape(UpdateMainThreadDrawingSelectedShapeMessage message)
    {
        var mainThreadDrawing = _drawingRepository.Items.FirstOrDefault(d => message.DrawingId == d.InstanceId);
        // The null-conditional call skips a missing drawing, just as UpdateDrawingPoints returns
        // early.
        mainThreadDrawing?.SetSelectedShapeFromUiThread(message.SelectedShape);
    }
}
