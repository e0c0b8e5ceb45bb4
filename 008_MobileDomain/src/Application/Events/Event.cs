/*
 * Generic event that holds TListener objects and runs an action on each one when raised. Adding,
 * removing and clearing are checked against the configured thread kind, and so is raising unless
 * the event is dispatching. The listener set is created on the first add and dropped once it is
 * empty. A raise either walks the live set while changes are postponed, or walks a copy.
 */
using System.Diagnostics;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.Domain.Application.Events;

[DebuggerNonUserCode]
[DebuggerStepThrough]
public class Event<TListener> : MemoryTrackingObject, IEvent<TListener>
{
    private readonly bool _enableMemoryOptimization;
    private readonly ThreadKind _threadKind;
    private readonly int? _ownerThreadId;
    /// <summary>
    /// Set for events that are subscribed on their own thread but raised by a dispatcher on
    /// another one, so a raise is not checked against the thread kind.
    /// </summary>
    private readonly bool _isDispatching;
    private EventListenersCollection<TListener>? _listenersCollection;

    public Event() : this(ThreadKind.Main)
    {
    }

    /// <summary>
    /// With forceBeTrigerredOnSameThread, raising the event from a thread other than the one that
    /// created it is reported as a DevError.
    /// </summary>
    public Event(ThreadKind threadKind, bool enableMemoryOptimization = true, bool forceBeTrigerredOnSameThread = false, bool isDispatching = false)
    {
        _isDispatching = isDispatching;
        _threadKind = threadKind;
        _enableMemoryOptimization = enableMemoryOptimization;
        // Captured once here, so the owner is the thread that ran this constructor; null turns the
        // check in ForEachListener off.
        _ownerThreadId = forceBeTrigerredOnSameThread ? Environment.CurrentManagedThreadId : null;
    }

    public void AddListener(TListener listener, bool verifyListenerIsUnique = true)
    {
        ThreadAssert.AlwaysThreadIs(_threadKind);
        if (_listenersCollection == null)
        {
            _listenersCollection = new EventListenersCollection<TListener>();
        }

        _listenersCollection.Add(listener, verifyListenerIsUnique);
    }

    public void RemoveListener(TListener listener)
    {
        ThreadAssert.AlwaysThreadIs(_threadKind);
        if (_listenersCollection == null)
        {
            return;
        }

        _listenersCollection.Remove(listener);
        // While a raise is postponing changes, the removal is only queued and HasItems stays true,
        // so the collection survives until the raise ends.
        if (!_listenersCollection.HasItems)
        {
            _listenersCollection = null;
        }
    }

    [Conditional("DEBUG")]
    private void AssertThreadIsImportantInDebug()
    {
        if (_threadKind == ThreadKind.NotImportant)
        {
            throw new InvalidOperationException("Could not create event with ThreadKind.NotImportant");
        }
    }

    public void ClearListeners()
    {
        ThreadAssert.AlwaysThreadIs(_threadKind);
        _listenersCollection?.Clear();
    }

    public void ForEachListener(Action<TListener> action)
    {
        if (!_isDispatching)
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
        }
        if (_ownerThreadId.HasValue && _ownerThreadId.Value != Environment.CurrentManagedThreadId)
        {
            Core.Tools.Application.Instrumentation.Log.LoggerFactory.GetClassLogger("Event")
                .DevError($"Event of {typeof(TListener).Name} raised from thread {Environment.CurrentManagedThreadId}, not from its own thread {_ownerThreadId.Value}");
        }

        // The local copy keeps the loop on the collection it started with, even if a callback's
        // RemoveListener sets the field to null.
        var listenersCollection = _listenersCollection;
        // Covers both a collection that was never created and an empty one.
        if (listenersCollection?.HasItems != true)
        {
            return;
        }

        if (_enableMemoryOptimization)
        {
            try
            {
                // Listener changes made by callbacks are queued rather than altering the set being
                // enumerated. The finally block resumes even if a callback throws, and the queue
                // is applied when the outermost raise ends.
                listenersCollection.PostponeModifications();
                foreach (var listener in listenersCollection)
                {
                    action.Invoke(listener);
                }

                return;
            }
            finally
            {
                listenersCollection.ResumeModifications();
            }
        }

        // Each raise copies the listeners here, so changes apply at once, and a listener removed
        // mid-raise is still called this time.
        foreach (var listener in listenersCollection.ToArray())
        {
            action.Invoke(listener);
        }
    }
}
