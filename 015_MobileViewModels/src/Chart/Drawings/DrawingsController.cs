using Core.Tools;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.PlacementMode;
using Mobile.Domain.Geometry;
using Mobile.Domain.TestInstrumentation;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Controllers;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Drawings.Magnet;

namespace Mobile.ViewModels.Chart.Drawings;

/// <summary>
/// Shows the chart's UI-thread drawings that pass the filter on one panel and lets the user move
/// them. Each drawing gets a rendering model from the interaction strategy of its type; the models
/// follow the drawing's settings, points and selection, the panel's transformations, the panel
/// size and the symbol, and the drawings view is invalidated after every change. A tap picks the
/// shape under the finger and a drag moves the picked shape; the moved points are written to the
/// UI-thread drawing, announced to the other panels and sent to the main-thread drawing.
/// A drawing still to be placed (a prototype) gets its model from the placement strategy of its type instead: a drag
/// moves its current point, a tap places it, and once all are placed its points are sent to the main-thread
/// prototype, which then becomes a saved drawing. Where the placement mode is AutoPlace, the points are placed where
/// the prototype starts. A tap on a saved drawing selects it for the chart's drawing tools panel. A duplicate of a
/// drawing on the panel is set off from its original by its type's strategy and takes the points it is shown at.
/// </summary>
public sealed class DrawingsController : MemoryTrackingObject, IDrawingsController, IPriceTransformationChangedListener, IDateTimeTransformationChangedListener
{
    private readonly IDrawingsView _drawingsView;
    private readonly IViewWithSize _gridArea;
    private readonly IPanelContext _panelContext;
    private readonly IChartContext _chartContext;
    private readonly IDrawingRenderingModelFilter _filter;
    private readonly IRenderingModelInteractionStrategyProvider _strategyProvider;
    private readonly IDrawingMessageFactory _drawingMessageFactory;
    private readonly IUpdateMainThreadDrawingService _updateMainThreadDrawingService;
    private readonly IUIThreadTransformationsProvider _transformationsProvider;
    private readonly ISingleTapGestureRecognizer _singleTapGestureRecognizer;
    private readonly ISinglePointerScrollGestureRecognizer _singlePointerScrollGestureRecognizer;
    private readonly IDrawingPlacementStrategyProvider _placementStrategyProvider;
    private readonly IDrawingPlacementModeDetectionService _placementModeDetectionService;
    private readonly IMagneticPixelCoordinatesCalculator _magneticPixelCoordinatesCalculator;

    /// <summary>
    /// In the order the drawings arrived, which is the order they are drawn in: later ones on top.
    /// </summary>
    private readonly List<DrawingEntry> _entries = new();

    private DrawingEntry? _pickedEntry;
    private IShape? _pickedShape;

    /// <summary>
    /// Where the finger has dragged the picked shape to; a point of the drawing is put where its magnet takes it from
    /// there.
    /// </summary>
    private PixelCoordinates _dragCoordinates;
    private bool _isDisposed;

    public DrawingsController
        (
            IDrawingsView drawingsView,
            IViewWithSize gridArea,
            IPanelContext panelContext,
            IDrawingRenderingModelFilter filter,
            IRenderingModelInteractionStrategyProvider strategyProvider,
            IDrawingMessageFactory drawingMessageFactory,
            IUpdateMainThreadDrawingService updateMainThreadDrawingService,
            ISingleTapGestureRecognizerFactory singleTapGestureRecognizerFactory,
            ISinglePointerScrollGestureRecognizerFactory singlePointerScrollGestureRecognizerFactory,
            IDrawingPlacementStrategyProvider placementStrategyProvider,
            IDrawingPlacementModeDetectionService placementModeDetectionService,
            IMagneticPixelCoordinatesCalculator magneticPixelCoordinatesCalculator
        )
    {
        _drawingsView = drawingsView;
        _gridArea = gridArea;
        _panelContext = panelContext;
        _chartContext = panelContext.ChartContext;
        _filter = filter;
        _strategyProvider = strategyProvider;
        _drawingMessageFactory = drawingMessageFactory;
        _updateMainThreadDrawingService = updateMainThreadDrawingService;
        _transformationsProvider = new UIThreadTransformationsProvider(panelContext);
        _placementStrategyProvider = placementStrategyProvider;
        _placementModeDetectionService = placementModeDetectionService;
        _magneticPixelCoordinatesCalculator = magneticPixelCoordinatesCalculator;

        DrawingItems.ItemsAdded += OnItemsAdded;
        DrawingItems.ItemsRemoved += OnItemsRemoved;
        DrawingItems.Cleared += OnCleared;
        _chartContext.UIThreadDrawingSynchronizationService.DrawingModified += OnDrawingModified;
        _chartContext.SymbolWrapper.UIThreadReplaced += OnSymbolReplaced;
        _chartContext.DateTimeTransformationChangedEvent.AddListener(this, true);
        _panelContext.PriceTransformationChangedEvent.AddListener(this, true);
        _gridArea.SizeChanged += OnSizeChanged;

        _singleTapGestureRecognizer = singleTapGestureRecognizerFactory.Create(_gridArea);
        _singleTapGestureRecognizer.SingleTap += OnSingleTap;
        _singlePointerScrollGestureRecognizer = singlePointerScrollGestureRecognizerFactory.Create(_gridArea);
        _singlePointerScrollGestureRecognizer.Scroll += OnScroll;

        // ItemsAdded only reports later drawings, so the ones already there are taken here.
        foreach (IUIThreadDrawing drawing in DrawingItems.ToArray())
        {
            Track(drawing);
        }

        PublishRenderingModels();
    }

    private Mobile.Domain.Repositories.Collections.IRepositoryItems<IUIThreadDrawing> DrawingItems
        => _chartContext.UIThreadDrawingRepository.Items;

    /// <summary>
    /// The whole grid area, from its top-left corner.
    /// </summary>
    private Bounds ScreenBounds => Bounds.CreateByCoordinateAndSize(0, 0, _gridArea.Width, _gridArea.Height);

    public void OnYTransformationChanged()
    {
        ThreadAssert.IsUI();

        HandleTransformationChanges();
    }

    public void OnDateTimeTransformationChanged()
    {
        ThreadAssert.IsUI();

        HandleTransformationChanges();
    }

    private void OnSizeChanged()
    {
        ThreadAssert.IsUI();

        HandleTransformationChanges();
    }

    private void HandleTransformationChanges()
    {
        Bounds screenBounds = ScreenBounds;
        foreach (DrawingEntry entry in _entries)
        {
            entry.Strategy.HandleTransformationChanges(entry.RenderingModel, entry.Drawing, _transformationsProvider, screenBounds);
        }

        _drawingsView.Invalidate();
    }

    private void OnSymbolReplaced()
    {
        ThreadAssert.IsUI();

        Bounds screenBounds = ScreenBounds;
        foreach (DrawingEntry entry in _entries)
        {
            entry.Strategy.HandleSymbolChanges(entry.RenderingModel, entry.Drawing, _transformationsProvider, screenBounds);
        }

        _drawingsView.Invalidate();
    }

    private void OnItemsAdded(IReadOnlyCollection<IUIThreadDrawing> newItems)
    {
        ThreadAssert.IsUI();

        foreach (IUIThreadDrawing drawing in newItems)
        {
            Track(drawing);
        }

        PublishRenderingModels();
    }

    private void OnItemsRemoved(IReadOnlyCollection<IUIThreadDrawing> removedItems)
    {
        ThreadAssert.IsUI();

        foreach (IUIThreadDrawing drawing in removedItems)
        {
            if (FindEntry(drawing.DrawingId) is { } entry)
            {
                Untrack(entry);
            }
        }

        PublishRenderingModels();
    }

    private void OnCleared()
    {
        ThreadAssert.IsUI();

        UntrackAll();
        PublishRenderingModels();
    }

    private void Track(IUIThreadDrawing drawing)
    {
        if (!_filter.Matches(drawing) || FindEntry(drawing.DrawingId) is not null)
        {
            return;
        }

        IRenderingModelInteractionStrategy strategy = _strategyProvider.GetStrategy(drawing.DrawingType);
        Bounds screenBounds = ScreenBounds;
        DrawingEntry newEntry;
        if (drawing.IsPrototype)
        {
            // The prototype appears where its placement strategy puts it, with the point to place selected.
            IDrawingPlacementStrategy placementStrategy = _placementStrategyProvider.GetStrategy(drawing.DrawingType);
            newEntry = new DrawingEntry(drawing, strategy, placementStrategy.CreatePrototypeRenderingModel(drawing, screenBounds,
                _transformationsProvider, _chartContext.SymbolWrapper), placementStrategy);
        }
        else
        {
            // A copy of a drawing on this panel is set off from its original, and its points follow.
            DrawingEntry? original = drawing.OriginalDrawingId is { } originalId ? FindEntry(originalId) : null;
            IRenderingModel renderingModel = original != null
                ? strategy.CreateRenderingModelForDuplicatedDrawing(drawing, original.Drawing, screenBounds, _transformationsProvider, _chartContext.SymbolWrapper)
                : strategy.CreateRenderingModel(drawing, screenBounds, _transformationsProvider, _chartContext.SymbolWrapper);
            // Creation places the shapes; style, lock state and selection come from the drawing.
            strategy.UpdateRenderingModel(renderingModel, drawing, _transformationsProvider, screenBounds);
            renderingModel.Select(drawing.SelectedShape);
            newEntry = new DrawingEntry(drawing, strategy, renderingModel);
            if (original != null)
            {
                strategy.UpdateDrawingPoints(renderingModel, drawing, _transformationsProvider);
                SendPointsToMainThread(drawing);
            }
        }

        _entries.Add(newEntry);

        drawing.SettingsChanged += OnSettingsChanged;
        drawing.PointsChangedFromMainThread += OnPointsChangedFromMainThread;
        drawing.SelectedShapeChangedFromMainThread += OnSelectedShapeChangedFromMainThread;

        // The chart's drawings sheet adds its drawings as from the chart.
        if (newEntry.PlacementStrategy != null && _placementModeDetectionService.GetPlacementMode(true) == DrawingPlacementMode.AutoPlace)
        {
            while (!newEntry.PlacementStrategy.IsDrawingFinished(newEntry.RenderingModel))
            {
                newEntry.PlacementStrategy.PlaceCurrentPoint(newEntry.RenderingModel);
            }

            FinishPlacement(newEntry);
        }
    }

    private void Untrack(DrawingEntry entry)
    {
        entry.Drawing.SettingsChanged -= OnSettingsChanged;
        entry.Drawing.PointsChangedFromMainThread -= OnPointsChangedFromMainThread;
        entry.Drawing.SelectedShapeChangedFromMainThread -= OnSelectedShapeChangedFromMainThread;

        _entries.Remove(entry);

        if (ReferenceEquals(_pickedEntry, entry))
        {
            ReleasePickedShape();
        }
    }

    private void UntrackAll()
    {
        foreach (DrawingEntry entry in _entries.ToArray())
        {
            Untrack(entry);
        }
    }

    private void OnSettingsChanged(IUIThreadDrawing drawing)
    {
        ThreadAssert.IsUI();

        if (FindEntry(drawing.DrawingId) is not { PlacementStrategy: null } entry)
        {
            return;
        }

        entry.Strategy.UpdateRenderingModel(entry.RenderingModel, drawing, _transformationsProvider, ScreenBounds);
        _drawingsView.Invalidate();
    }

    private void OnPointsChangedFromMainThread(IUIThreadDrawing drawing)
    {
        ThreadAssert.IsUI();

        if (FindEntry(drawing.DrawingId) is not { PlacementStrategy: null } entry)
        {
            return;
        }

        // The drawing's points changed while the transformations stayed, so the shapes are placed
        // again from the points.
        entry.Strategy.HandleTransformationChanges(entry.RenderingModel, drawing, _transformationsProvider, ScreenBounds);
        _drawingsView.Invalidate();
    }

    private void OnSelectedShapeChangedFromMainThread(IUIThreadDrawing drawing)
    {
        ThreadAssert.IsUI();

        if (FindEntry(drawing.DrawingId) is not { } entry)
        {
            return;
        }

        entry.RenderingModel.Select(drawing.SelectedShape);
        _drawingsView.Invalidate();
    }

    /// <summary>
    /// Another panel moved a drawing and wrote its points to the UI-thread drawing; this panel's
    /// model of the same drawing is placed again from those points. The panel's own moves are
    /// skipped, its model is already where the finger put it.
    /// </summary>
    private void OnDrawingModified(IDrawingsController sender, IRenderingModel renderingModel)
    {
        ThreadAssert.IsUI();

        if (ReferenceEquals(sender, this) || FindEntry(renderingModel.InstanceId) is not { } entry)
        {
            return;
        }

        entry.Strategy.HandleTransformationChanges(entry.RenderingModel, entry.Drawing, _transformationsProvider, ScreenBounds);
        _drawingsView.Invalidate();
    }

    /// <summary>
    /// While a drawing is being placed, a tap places its current point. Otherwise it picks the shape under the finger,
    /// trying the topmost drawing first, and selects its drawing on the chart; a tap on no drawing releases the picked
    /// shape and the selection.
    /// </summary>
    private void OnSingleTap(PixelCoordinates pixelCoordinates)
    {
        ThreadAssert.IsUI();

        if (PlacedEntry is { } placedEntry)
        {
            placedEntry.PlacementStrategy!.PlaceCurrentPoint(placedEntry.RenderingModel);
            if (placedEntry.PlacementStrategy.IsDrawingFinished(placedEntry.RenderingModel))
            {
                FinishPlacement(placedEntry);
            }

            _drawingsView.Invalidate();
            return;
        }

        ReleasePickedShape();

        for (int i = _entries.Count - 1; i >= 0; i--)
        {
            DrawingEntry entry = _entries[i];
            if (entry.Strategy.GetTappedShape(entry.RenderingModel, pixelCoordinates) is { } shape)
            {
                _pickedEntry = entry;
                _pickedShape = shape;
                _dragCoordinates = shape.CenterPixelCoordinates;
                shape.IsSelected = true;
                break;
            }
        }

        SelectPickedDrawing();
        _drawingsView.Invalidate();
    }

    private DrawingEntry? PlacedEntry => _entries.FirstOrDefault(entry => entry.PlacementStrategy != null);

    /// <summary>
    /// The placed points are written to the UI-thread drawing and sent to the main-thread prototype, which is then
    /// saved as a drawing in their wake (the same dispatcher keeps the order); the saved drawing replaces the prototype
    /// through the repositories.
    /// </summary>
    private void FinishPlacement(DrawingEntry entry)
    {
        entry.Strategy.UpdateDrawingPoints(entry.RenderingModel, entry.Drawing, _transformationsProvider);
        SendPointsToMainThread(entry.Drawing);

        var drawingId = entry.Drawing.DrawingId;
        var repository = _chartContext.MainThreadDrawingRepository;
        var dispatcher = InfrastructureServices.MainThreadDispatcher;
        if (dispatcher is null)
        {
            repository.CreateDrawingFromPrototype(drawingId);
            return;
        }

        dispatcher.TryExecuteSyncOrSchedule(() => repository.CreateDrawingFromPrototype(drawingId),
            $"{nameof(DrawingsController)}.{nameof(FinishPlacement)}");
    }

    /// <summary>
    /// The picked drawing becomes the chart's selected drawing and its tools panel shows (the risk/reward one for a
    /// risk/reward drawing); with none picked, a selection is cleared and the main tools panel shows again.
    /// </summary>
    private void SelectPickedDrawing()
    {
        var threadSafeChartContext = _chartContext.ThreadSafeChartContext;
        if (_pickedEntry is { } entry)
        {
            threadSafeChartContext.SelectedDrawingIdContext.SetValue(entry.Drawing.DrawingId);
            threadSafeChartContext.SelectedToolsPanelContext.SetValue(entry.Drawing.DrawingType == UIThreadDrawingType.RiskReward
                ? SelectedToolsPanel.RiskReward
                : SelectedToolsPanel.Drawing);
        }
        else if (threadSafeChartContext.SelectedDrawingIdContext.UiThreadValue != null)
        {
            threadSafeChartContext.SelectedDrawingIdContext.SetValue(null);
            threadSafeChartContext.SelectedToolsPanelContext.SetValue(SelectedToolsPanel.Main);
        }
    }

    /// <summary>
    /// Moves the picked shape by the drag delta, unless its drawing is locked or the shape cannot
    /// be moved.
    /// </summary>
    private void OnScroll(PixelCoordinates pixelCoordinates, PixelDelta delta)
    {
        ThreadAssert.IsUI();

        if (PlacedEntry is { } placedEntry)
        {
            // The current point follows the finger.
            PixelCoordinates current = placedEntry.RenderingModel.SelectedShape?.CenterPixelCoordinates ?? pixelCoordinates;
            placedEntry.PlacementStrategy!.MoveCurrentPoint(placedEntry.RenderingModel, current + delta, _transformationsProvider, ScreenBounds);
            _drawingsView.Invalidate();
            return;
        }

        if (_pickedEntry is not { } entry || _pickedShape is not { } shape)
        {
            return;
        }

        if (entry.RenderingModel.IsLocked || shape.MovingInteractionKind == ShapeMovingInteractionKind.None)
        {
            return;
        }

        _dragCoordinates += delta;
        PixelCoordinates newCenterCoordinates = shape is IDotShape
            ? _magneticPixelCoordinatesCalculator.Calculate(_dragCoordinates, entry.Drawing.MagnetType)
            : shape.CenterPixelCoordinates + delta;
        entry.Strategy.MoveShape(entry.RenderingModel, shape, newCenterCoordinates, _transformationsProvider, ScreenBounds);
        entry.Strategy.UpdateDrawingPoints(entry.RenderingModel, entry.Drawing, _transformationsProvider);

        _chartContext.UIThreadDrawingSynchronizationService.NotifyDrawingMoved(this, entry.RenderingModel);
        SendPointsToMainThread(entry.Drawing);

        _drawingsView.Invalidate();
    }

    /// <summary>
    /// The message is built here, on the UI thread, so it carries a copy of the points; it is
    /// applied through the main-thread dispatcher when one is set, directly otherwise.
    /// </summary>
    private void SendPointsToMainThread(IUIThreadDrawing drawing)
    {
        IUpdateMainThreadDrawingPointsMessage message = _drawingMessageFactory.NewUpdateMainThreadDrawingPointsMessage(drawing);
        drawing.PointsSentToMainThread++;

        var dispatcher = InfrastructureServices.MainThreadDispatcher;
        if (dispatcher is null)
        {
            _updateMainThreadDrawingService.UpdateDrawingPoints(message);
            return;
        }

        dispatcher.TryExecuteSyncOrSchedule(() => _updateMainThreadDrawingService.UpdateDrawingPoints(message),
            $"{nameof(DrawingsController)}.{nameof(SendPointsToMainThread)}");
    }

    private void ReleasePickedShape()
    {
        if (_pickedShape is not null)
        {
            _pickedShape.IsSelected = false;
        }

        _pickedShape = null;
        _pickedEntry = null;
    }

    private DrawingEntry? FindEntry(string drawingId) => _entries.FirstOrDefault(entry => entry.Drawing.DrawingId == drawingId);

    private void PublishRenderingModels()
    {
        _drawingsView.RenderingModels = _entries.Select(entry => entry.RenderingModel).ToArray();
        _drawingsView.Invalidate();
    }

    /// <summary>
    /// Removes every handler and releases the recognizers, then leaves the view with nothing to
    /// draw. A second call does nothing.
    /// </summary>
    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;

        _singleTapGestureRecognizer.SingleTap -= OnSingleTap;
        _singleTapGestureRecognizer.Release();
        _singlePointerScrollGestureRecognizer.Scroll -= OnScroll;
        _singlePointerScrollGestureRecognizer.Release();

        _gridArea.SizeChanged -= OnSizeChanged;
        _panelContext.PriceTransformationChangedEvent.RemoveListener(this);
        _chartContext.DateTimeTransformationChangedEvent.RemoveListener(this);
        _chartContext.SymbolWrapper.UIThreadReplaced -= OnSymbolReplaced;
        _chartContext.UIThreadDrawingSynchronizationService.DrawingModified -= OnDrawingModified;
        DrawingItems.ItemsAdded -= OnItemsAdded;
        DrawingItems.ItemsRemoved -= OnItemsRemoved;
        DrawingItems.Cleared -= OnCleared;

        UntrackAll();
        PublishRenderingModels();
    }

    private sealed class DrawingEntry
    {
        public DrawingEntry(IUIThreadDrawing drawing, IRenderingModelInteractionStrategy strategy, IRenderingModel renderingModel,
            IDrawingPlacementStrategy? placementStrategy = null)
        {
            Drawing = drawing;
            Strategy = strategy;
            RenderingModel = renderingModel;
            PlacementStrategy = placementStrategy;
        }

        /// <summary>
        /// Set while the drawing is a prototype being placed.
        /// </summary>
        public IDrawingPlacementStrategy? PlacementStrategy { get; }

        public IUIThreadDrawing Drawing { get; }

        public IRenderingModelInteractionStrategy Strategy { get; }

        public IRenderingModel RenderingModel { get; }
    }
}
