/*
 * Base for objects exposing a ready flag bound to one thread kind, which is checked at
 * construction and on every read and write. Derived classes change the flag through the protected
 * setter, which does nothing when the value is unchanged and otherwise notifies in a fixed order.
 * Each read records that the flag was observed.
 */
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Events;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.Domain.Application.Ready;

public abstract class ReadyStatusProviderBase : MemoryTrackingObject, IReadyStatusProviderExtended
{
    private readonly Event<IIsReadyChangedListener> _isReadyChangedEvent;
    /// <summary>
    /// Holds the IsReadyChanged subscribers; because it is a set, adding the same delegate twice
    /// keeps one entry.
    /// </summary>
    private readonly HashSet<Action> _isReadyChangedListeners = new HashSet<Action>();
    private readonly ThreadKind _threadKind;
    private bool _isReady;

    protected ReadyStatusProviderBase(ThreadKind threadKind = ThreadKind.Main)
    {
        _threadKind = threadKind;
        ThreadAssert.AlwaysThreadIs(_threadKind);
        _isReadyChangedEvent = new Event<IIsReadyChangedListener>(_threadKind);
    }

    protected bool IsReadyWasRead { get; private set; }

    public bool IsReady
    {
        get
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            IsReadyWasRead = true;
            return _isReady;
        }
        protected set
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            if (_isReady == value)
            {
                return;
            }

            _isReady = value;
            // The value is already stored, so every handler sees it. Notification runs in this
            // order: the before hook, then Ready or NotReady, then IsReadyChanged subscribers,
            // then IsReadyChangedEvent listeners, then the after hook.
            OnBeforeIsReadyChangedRaised();
            if (value)
            {
                Ready.Raise();
            }
            else
            {
                NotReady.Raise();
            }

            // Iterating a snapshot lets a handler unsubscribe while the set is being walked.
            foreach (var eventListener in _isReadyChangedListeners.ToArray())
            {
                eventListener.Raise();
            }

            _isReadyChangedEvent.ForEachListener(l => l.OnIsReadyChanged(this));
            OnIsReadyStatusChanged();
        }
    }


    public event Action? Ready;
    public event Action? NotReady;

    public event Action? IsReadyChanged
    {
        add => _isReadyChangedListeners.Add(value!);
        remove => _isReadyChangedListeners.Remove(value!);
    }

    public IEvent<IIsReadyChangedListener> IsReadyChangedEvent => _isReadyChangedEvent;

    protected virtual void OnBeforeIsReadyChangedRaised()
    {
    }

    protected virtual void OnIsReadyStatusChanged()
    {
    }

    /// <summary>
    /// Sets the starting value with no thread check and no events, for use in derived constructors.
    /// </summary>
    protected void InitializeIsReadyWithoutTriggeringEvents(bool isReady)
    {
        _isReady = isReady;
    }
}
