/*
 * Holds the UI-thread copies of chart drawings, keyed by drawing id, and applies create, settings,
 * points, selected-shape and delete messages to them. The message handler builds each drawing and
 * copies message data into it, and the repository then raises the drawing's change event. The
 * constructor also builds a synchronization service from the main-thread repository, this
 * repository and an update service, and Dispose disposes it. Settings, points and selected-shape
 * messages for an id that is not held are ignored.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Dictionary;
using Mobile.Domain.TestInstrumentation;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

[Export(InstanceKind.InstancePerCompositionRoot, typeof(IUIThreadDrawingRepository))]
public sealed class UIThreadDrawingRepository : MemoryTrackingObject, IUIThreadDrawingRepository
{
    private readonly IDrawingSynchronizationService _drawingSynchronizationService;

    private readonly RepositoryItemsDictionary<string, IUIThreadDrawing> _items;
    private readonly IDrawingMessageHandler _messageHandler;
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("UIThreadDrawingRepository");

    public UIThreadDrawingRepository(IDrawingMessageHandler messageHandler,
        IDrawingSynchronizationServiceFactory drawingSynchronizationServiceFactory,
        IDrawingForUIThreadFilter drawingForUIThreadFilter,
        IMainThreadDrawingRepository mainThreadRepository,
        Func<IMainThreadDrawingRepository, IUpdateMainThreadDrawingService> updateMainThreadDrawingServiceFactory)
    {
        _messageHandler = messageHandler;
        // The key is read from each drawing's own DrawingId, so the id inside a drawing must not
        // change while it is held.
        _items = new RepositoryItemsDictionary<string, IUIThreadDrawing>(d => d.DrawingId, ThreadKind.Main);
        // The update service is built for the same main-thread repository the synchronization
        // service gets, and this repository is handed over before the constructor has finished.
        _drawingSynchronizationService = drawingSynchronizationServiceFactory.Create(drawingForUIThreadFilter,
            mainThreadRepository, this, updateMainThreadDrawingServiceFactory(mainThreadRepository));
    }

    public IRepositoryItems<IUIThreadDrawing> Items => _items;

    public void Create(ICreateDrawingMessage message)
    {
        _logger.Info($"Creating drawing with id: {message.DrawingId}");
        var newDrawing = _messageHandler.Create(message);
        // Selection is transferred before the add, so the search for the original drawing only
        // sees drawings already held, not the new one.
        ApplySelectionFromOldDrawingToNewDrawing(newDrawing);
        _items.Add(newDrawing);
    }

    public void UpdateSettings(IUpdateUIThreadDrawingSettingsMessage updateUIThreadDrawingSettingsMessage)
    {
        if (!_items.TryGetValue(updateUIThreadDrawingSettingsMessage.DrawingId, out var drawing))
        {
            return;
        }

        // Values are copied first and the event is raised afterwards, so listeners read the
        // updated settings.
        _messageHandler.UpdateSettings(drawing, updateUIThreadDrawingSettingsMessage);
        drawing.RaiseSettingsChanged();
    }

    public void UpdatePoints(IUpdateUIThreadDrawingPointsMessage updateUIThreadDrawingPointsMessage)
    {
        if (!_items.TryGetValue(updateUIThreadDrawingPointsMessage.DrawingId, out var drawing))
        {
            return;
        }

        // As with settings, the points are written before RaisePointsChangedFromMainThread, so
        // handlers see the new positions.
        _messageHandler.UpdatePoints(drawing, updateUIThreadDrawingPointsMessage);
        drawing.RaisePointsChangedFromMainThread();
    }

    public void UpdateSelectedShape(UpdateUiThreadDrawingSelectedShapeMessage updateUiThreadDrawingSelectedShapeMessage)
    {
        (var drawingId, SelectedShape selectedShape) = updateUiThreadDrawingSelectedShapeMessage;

        if (!_items.TryGetValue(drawingId, out var drawing))
        {
            return;
        }

        // The shape is set directly, with no message handler, and the event follows the
        // assignment.
        drawing.SelectedShape = selectedShape;
        drawing.RaiseSelectedShapeChangedFromMainThread();
    }

    public void Delete(IDeleteUIThreadDrawingMessage message)
    {
        _logger.Info($"Deleting drawing with id: {message.DrawingId}");
        // Only the collection entry is removed; no event is raised on the drawing here.
        _items.RemoveByKey(message.DrawingId);
    }

    /// <summary>
    /// When a new drawing replaces another one (OriginalDrawingId set), it takes over that
    /// drawing's selection. For example, if the old drawing has shape S selected, the new one gets
    /// S and the old one is reset to Nothing. Without an original id, or without the original in
    /// the collection, nothing changes.
    /// </summary>
    private void ApplySelectionFromOldDrawingToNewDrawing(IUIThreadDrawing drawing)
    {
        if (drawing.OriginalDrawingId is null)
        {
            return;
        }

        // This is a linear scan over the items, not a keyed lookup.
        var oldDrawing = _items.FirstOrDefault(d => d.DrawingId == drawing.OriginalDrawingId);

        // Original Drawing may be final and not present in this collection
        if (oldDrawing is null)
        {
            return;
        }

        drawing.SelectedShape = oldDrawing.SelectedShape;
        oldDrawing.SelectedShape = SelectedShape.Nothing;
    }

    public void Dispose()
    {
        // The held drawings are left in place; only the synchronization service is released.
        _drawingSynchronizationService.Dispose();
    }
}
