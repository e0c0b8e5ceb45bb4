/*
 * Keeps one UI-thread copy for each main-thread drawing that passes the filter. Start subscribes
 * to the repository and filter events on the main thread, then runs Synchronize. From then on,
 * Track and Untrack own every per-drawing subscription and every create or delete message, and
 * _trackedDrawings records which drawings are mirrored. Each handler builds its message first and
 * hands only the apply step to ToUIThread. Dispose sets _isDisposed at once, then has Stop detach
 * everything on the main thread.
 */
using Core.Tools;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

/// <summary>
/// Watches the main-thread drawings that pass the filter and sends each change as a message to the
/// UI-thread repository: creation, points (changed on the main thread or moved on a chart), settings (a risk/reward
/// drawing's size and money value too, which raise their own events), selection and removal. Messages are built on
/// the calling (main) thread, so they carry copies of the state, and applied through the UI-thread dispatcher when one
/// is set, directly otherwise.
/// </summary>
public sealed class DrawingSynchronizationService : IDrawingSynchronizationService
{
    /// <summary>
    /// Decides which main-thread drawings get a copy; its Changed event reruns Synchronize.
    /// </summary>
    private readonly IDrawingForUIThreadFilter _filter;
    private readonly IMainThreadDrawingRepository _mainThreadDrawingRepository;
    private readonly IUIThreadDrawingRepository _uiThreadDrawingRepository;
    private readonly IDrawingMessageFactory _drawingMessageFactory;
    /// <summary>
    /// Holds the drawings that are subscribed to and mirrored. Add and Remove report whether
    /// anything changed, so a repeated Track or Untrack does nothing.
    /// </summary>
    private readonly HashSet<IMainThreadDrawing> _trackedDrawings = new();
    /// <summary>
    /// Volatile because Dispose can write it on one thread while Start or a dispatched action reads
    /// it on another.
    /// </summary>
    private volatile bool _isDisposed;

    public DrawingSynchronizationService(IDrawingForUIThreadFilter filter,
        IMainThreadDrawingRepository mainThreadDrawingRepository,
        IUIThreadDrawingRepository uiThreadDrawingRepository,
        IDrawingMessageFactory drawingMessageFactory)
    {
        _filter = filter;
        _mainThreadDrawingRepository = mainThreadDrawingRepository;
        _uiThreadDrawingRepository = uiThreadDrawingRepository;
        _drawingMessageFactory = drawingMessageFactory;

        // The UI-thread repository makes this service on the UI thread; the main-thread drawings are read and
        // watched on the main thread.
        var mainThreadDispatcher = InfrastructureServices.MainThreadDispatcher;
        if (mainThreadDispatcher is null)
        {
            Start();
        }
        else
        {
            // Start may run after the constructor returns; if Dispose comes first, Start sees the
            // flag and subscribes to nothing.
            mainThreadDispatcher.TryExecuteSyncOrSchedule(Start, $"{nameof(DrawingSynchronizationService)}.{nameof(Start)}");
        }
    }

    private void Start()
    {
        if (_isDisposed)
        {
            return;
        }

        // Subscribing before Synchronize means drawings already present get copies through
        // Synchronize and later ones through OnItemsAdded. A drawing reported by both is tracked
        // once, because Track ignores a repeat.
        _mainThreadDrawingRepository.Items.ItemsAdded += OnItemsAdded;
        _mainThreadDrawingRepository.Items.ItemsRemoved += OnItemsRemoved;
        _mainThreadDrawingRepository.Items.Cleared += OnCleared;
        _filter.Changed += OnFilterChanged;

        Synchronize();
    }

    private void OnItemsAdded(IReadOnlyCollection<IMainThreadDrawing> newItems)
    {
        foreach (var drawing in newItems)
        {
            // A drawing that fails the filter now is skipped; it gets a copy only when a later
            // filter change makes Synchronize pick it up.
            if (_filter.MatchesTheFilter(drawing))
            {
                Track(drawing);
            }
        }
    }

    private void OnItemsRemoved(IReadOnlyCollection<IMainThreadDrawing> removedItems)
    {
        foreach (var drawing in removedItems)
        {
            // Untrack ignores drawings it never tracked, so removing a filtered-out drawing sends
            // no delete message.
            Untrack(drawing);
        }
    }

    private void OnCleared()
    {
        // Iterates a copy because Untrack removes entries from the set; enumerating the HashSet
        // while it changes would throw InvalidOperationException.
        foreach (var drawing in _trackedDrawings.ToArray())
        {
            Untrack(drawing);
        }
    }

    /// <summary>
    /// A filter change can both drop and add copies, so the full reconciliation runs.
    /// </summary>
    private void OnFilterChanged() => Synchronize();

    /// <summary>
    /// Drops copies that no longer pass the filter and creates the missing ones.
    /// </summary>
    private void Synchronize()
    {
        // Example: tracked {A, B}, repository {B, C}, all passing the filter. The first loop
        // untracks A because it left the repository; the second loop tracks C; B is left
        // untouched.
        var drawings = _mainThreadDrawingRepository.Items.ToArray();
        foreach (var drawing in _trackedDrawings.ToArray())
        {
            if (!drawings.Contains(drawing) || !_filter.MatchesTheFilter(drawing))
            {
                Untrack(drawing);
            }
        }

        foreach (var drawing in drawings)
        {
            if (!_trackedDrawings.Contains(drawing) && _filter.MatchesTheFilter(drawing))
            {
                Track(drawing);
            }
        }
    }

    private void Track(IMainThreadDrawing drawing)
    {
        // Without this check, a repeat Track would add the handlers twice and send a second create
        // message.
        if (!_trackedDrawings.Add(drawing))
        {
            return;
        }

        drawing.PointsUpdatedFromMainThread += OnPointsUpdatedFromMainThread;
        drawing.PointsUpdatedFromUiThread += OnPointsUpdatedFromUiThread;
        drawing.SettingsChanged += OnSettingsChanged;
        drawing.SelectedShapeChangedFromMainThread += OnSelectedShapeChangedFromMainThread;
        // Size and profit changes reuse OnSettingsChanged, so each one resends the whole settings
        // message.
        if (drawing is IMainThreadRiskRewardDrawing riskReward)
        {
            riskReward.SizeChanged += OnSettingsChanged;
            riskReward.ProfitChanged += OnSettingsChanged;
        }

        // The three messages are built here, before the hop, and applied in one UI-thread action
        // with Create first. The beam and ellipse create messages hold only ids, points and the
        // prototype flag, so settings and selected shape follow in the same action.
        var createMessage = _drawingMessageFactory.NewCreateDrawingMessage(drawing);
        var settingsMessage = _drawingMessageFactory.NewUpdateUiThreadDrawingSettingsMessage(drawing);
        var selectionMessage = _drawingMessageFactory.NewUpdateUiThreadDrawingSelectedShapeMessage(drawing);
        ToUIThread(() =>
        {
            _uiThreadDrawingRepository.Create(createMessage);
            _uiThreadDrawingRepository.UpdateSettings(settingsMessage);
            _uiThreadDrawingRepository.UpdateSelectedShape(selectionMessage);
        }, nameof(Track));
    }

    private void Untrack(IMainThreadDrawing drawing)
    {
        if (!_trackedDrawings.Remove(drawing))
        {
            return;
        }

        // Handlers come off before the delete message goes out, so no later change of this drawing
        // produces a new update message.
        drawing.PointsUpdatedFromMainThread -= OnPointsUpdatedFromMainThread;
        drawing.PointsUpdatedFromUiThread -= OnPointsUpdatedFromUiThread;
        drawing.SettingsChanged -= OnSettingsChanged;
        drawing.SelectedShapeChangedFromMainThread -= OnSelectedShapeChangedFromMainThread;
        UnsubscribeRiskReward(drawing);

        var deleteMessage = _drawingMessageFactory.NewDeleteDrawingMessage(drawing);
        ToUIThread(() => _uiThreadDrawingRepository.Delete(deleteMessage), nameof(Untrack));
    }

    private void OnPointsUpdatedFromMainThread(IMainThreadDrawing drawing)
    {
        var message = _drawingMessageFactory.NewUpdateDrawingPointsMessage(drawing);
        ToUIThread(() => _uiThreadDrawingRepository.UpdatePoints(message), nameof(OnPointsUpdatedFromMainThread));
    }

    /// <summary>
    /// Points moved on a chart's panel reach the other charts of the drawing too; the chart that moved them skips their
    /// return, as its copy already has them (or newer ones, while the drag goes on).
    /// </summary>
    private void OnPointsUpdatedFromUiThread(IMainThreadDrawing drawing)
    {
        var message = _drawingMessageFactory.NewUpdateDrawingPointsMessage(drawing);
        ToUIThread(() =>
        {
            // When the copy's PointsSentToMainThread is above zero, this update is an echo of
            // points the chart sent itself: it is dropped and the count drops by one. A copy at 2
            // drops the next two echoes and applies the third; a missing copy or a zero count
            // applies the update.
            if (_uiThreadDrawingRepository.Items.FirstOrDefault(d => d.DrawingId == message.DrawingId) is { PointsSentToMainThread: > 0 } sent)
            {
                sent.PointsSentToMainThread--;
                return;
            }

            _uiThreadDrawingRepository.UpdatePoints(message);
        }, nameof(OnPointsUpdatedFromUiThread));
    }

    private void OnSettingsChanged(IMainThreadDrawing drawing)
    {
        var message = _drawingMessageFactory.NewUpdateUiThreadDrawingSettingsMessage(drawing);
        ToUIThread(() => _uiThreadDrawingRepository.UpdateSettings(message), nameof(OnSettingsChanged));
    }

    private void OnSelectedShapeChangedFromMainThread(IMainThreadDrawing drawing)
    {
        var message = _drawingMessageFactory.NewUpdateUiThreadDrawingSelectedShapeMessage(drawing);
        ToUIThread(() => _uiThreadDrawingRepository.UpdateSelectedShape(message), nameof(OnSelectedShapeChangedFromMainThread));
    }

    /// <summary>
    /// With no UI-thread dispatcher, the action runs at once on the calling thread.
    /// </summary>
    private void ToUIThread(Action action, string actionName)
    {
        var dispatcher = InfrastructureServices.UIThreadDispatcher;
        if (dispatcher is null)
        {
            action();
            return;
        }

        dispatcher.TryExecuteSyncOrSchedule(() =>
        {
            // Checked when the action runs, not when it is queued, so work queued before Dispose
            // does nothing afterwards.
            if (!_isDisposed)
            {
                action();
            }
        }, $"{nameof(DrawingSynchronizationService)}.{actionName}");
    }

    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        // Set first so that a pending Start and any queued UI-thread action see it; a second
        // Dispose returns above and schedules no second Stop.
        _isDisposed = true;
        // The main thread subscribed and keeps the tracked drawings, so it lets them go too.
        var mainThreadDispatcher = InfrastructureServices.MainThreadDispatcher;
        if (mainThreadDispatcher is null)
        {
            Stop();
        }
        else
        {
            mainThreadDispatcher.TryExecuteSyncOrSchedule(Stop, $"{nameof(DrawingSynchronizationService)}.{nameof(Stop)}");
        }
    }

    private void Stop()
    {
        _mainThreadDrawingRepository.Items.ItemsAdded -= OnItemsAdded;
        _mainThreadDrawingRepository.Items.ItemsRemoved -= OnItemsRemoved;
        _mainThreadDrawingRepository.Items.Cleared -= OnCleared;
        _filter.Changed -= OnFilterChanged;

        // The set does not change during this loop, so it is enumerated directly. Unlike Untrack,
        // Stop sends no delete messages.
        foreach (var drawing in _trackedDrawings)
        {
            drawing.PointsUpdatedFromMainThread -= OnPointsUpdatedFromMainThread;
            drawing.PointsUpdatedFromUiThread -= OnPointsUpdatedFromUiThread;
            drawing.SettingsChanged -= OnSettingsChanged;
            drawing.SelectedShapeChangedFromMainThread -= OnSelectedShapeChangedFromMainThread;
            UnsubscribeRiskReward(drawing);
        }

        _trackedDrawings.Clear();
    }

    private void UnsubscribeRiskReward(IMainThreadDrawing drawing)
    {
        // Only risk/reward drawings have size and profit events, matching the type test in Track.
        if (drawing is IMainThreadRiskRewardDrawing riskReward)
        {
            riskReward.SizeChanged -= OnSettingsChanged;
            riskReward.ProfitChanged -= OnSettingsChanged;
        }
    }
}
