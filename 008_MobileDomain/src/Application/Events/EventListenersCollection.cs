/*
 * Listener set backed by a HashSet, so each listener appears at most once and iteration order is
 * not defined. While a counter raised by PostponeModifications is above zero, Add, Remove and
 * Clear are queued instead of touching the set, so callbacks can change it during enumeration.
 * ResumeModifications lowers the counter and, at zero, replays the queue in order.
 */
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Domain.Application.Events;

public class EventListenersCollection<TListener> : IEnumerable<TListener>
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("EventListenersCollection");

    private readonly HashSet<TListener> _listeners = new HashSet<TListener>();
    private int _modificationsPostponedCounter;

    private List<EventListenerCollectionPostponedAction<TListener>>? _postponedActions;

    public bool HasItems => _listeners.Count > 0;

    private bool AreModificationsPostponed => _modificationsPostponedCounter > 0;

    public IEnumerator<TListener> GetEnumerator()
    {
        return _listeners.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }


    public void Add(TListener listener, bool verifyListenerIsUnique = true)
    {
        if (AreModificationsPostponed)
        {
            var postponedAction = new EventListenerCollectionPostponedAction<TListener>(EventListenerCollectionActionKind.Add, listener, verifyListenerIsUnique);
            // Postponement implies that PostponeModifications already created the list.
            _postponedActions!.Add(postponedAction);
            return;
        }
        
        // With verification off, a repeat add is absorbed by the HashSet; with it on, a repeat
        // throws, including when it is replayed from the queue.
        if (verifyListenerIsUnique && _listeners.Contains(listener))
        {
            throw new InvalidOperationException("Listener is already subscribed. Do not forget to unsubscribe listener to avoid memory leaks.");
        }

        _listeners.Add(listener);
    }

    public void Remove(TListener listener)
    {
        if (AreModificationsPostponed)
        {
            var postponedAction = new EventListenerCollectionPostponedAction<TListener>(EventListenerCollectionActionKind.Remove, listener);
            _postponedActions!.Add(postponedAction);
            return;
        }
        
        _listeners.Remove(listener);
    }

    public void Clear()
    {
        if (AreModificationsPostponed)
        {
            var postponedAction = new EventListenerCollectionPostponedAction<TListener>(EventListenerCollectionActionKind.Clear, default!);
            _postponedActions!.Add(postponedAction);
            return;
        }

        _listeners.Clear();
    }

    public void PostponeModifications()
    {
        _modificationsPostponedCounter++;
        if (_postponedActions == null)
        {
            _postponedActions = new List<EventListenerCollectionPostponedAction<TListener>>();
        }
    }

    public void ResumeModifications()
    {
        if (_modificationsPostponedCounter == 0)
        {
            // An extra resume is logged and ignored, so the counter never goes negative.
            _logger.Warn("ResumeModifications was called more times than PostponeModifications");
            return;
        }

        // Nested postpones need matching resumes: after two PostponeModifications calls, the first
        // resume leaves the counter at 1 and applies nothing.
        _modificationsPostponedCounter--;
        if (AreModificationsPostponed)
        {
            // we should call ResumeModifications more times
            return;
        }

        if (_postponedActions!.Count == 0)
        {
            return;
        }

        // Replay keeps queue order, so a queued Remove(a) followed by Add(a) leaves a subscribed.
        // The list is then cleared but kept for reuse.
        foreach (var postponedAction in _postponedActions!)
        {
            postponedAction.Apply(this);
        }

        _postponedActions.Clear();
    }
}
