/*
 * Mirrors a main-thread value source for readers on the UI thread. Subscribing and each re-read of
 * the source happen on the main thread, the copy is stored under a lock, and listeners are
 * notified later on the UI thread. Until the first scheduled read completes, Value holds
 * default(T).
 */
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Events;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Threading;

public class UIThreadValueSource<T> : IUIThreadValueSource<T>
{
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    
    private readonly IValueSource<T> _mainThreadValueSource;
    
    private readonly IUIThreadDispatcher _uiThreadDispatcher;
    
    private readonly object _syncObject = new();
    
    private readonly Event<IInvalidatedEventListener> _invalidatedEvent = new(ThreadKind.Main, isDispatching: true);

    private T _value;

    public UIThreadValueSource(
        IValueSource<T> mainThreadValueSource,
        IMainThreadDispatcher mainThreadDispatcher,
        IUIThreadDispatcher uiThreadDispatcher)
    {
        _mainThreadValueSource = mainThreadValueSource;
        _mainThreadDispatcher = mainThreadDispatcher;
        _uiThreadDispatcher = uiThreadDispatcher;

        // Subscribing and the first read are deferred to the main thread at low priority, so the
        // constructor can run on any thread without touching the source there.
        ScheduleToMainThread(() =>
        {
            _mainThreadValueSource.Invalidated += OnOriginalValueChanged;
            RefreshValue();
        }, nameof(UIThreadValueSource<T>) + ".constructor");
    }

    public T Value 
    { 
        get
        {
            lock (_syncObject)
            {
                return _value;
            }
        }
        
        // Every set schedules a notification, even when the value is unchanged. The lock guards
        // only the field, and the UI callback runs later, so listeners read whatever value is
        // current by then.
        private set
        {
            lock (_syncObject)
            {
                _value = value;
                ScheduleToUIThread(RaiseInvalidated, $"{nameof(UIThreadValueSource<T>)}.{nameof(RaiseInvalidated)}");
            }
        }
    }

    public IEvent<IInvalidatedEventListener> InvalidatedEvent => _invalidatedEvent;
    
    public event Action Invalidated;
    
    private void OnOriginalValueChanged()
    {
        RefreshValue();
    }

    private void RefreshValue()
    {
        Value = _mainThreadValueSource.Value;
    }

    /// <summary>
    /// Runs on the UI thread and notifies plain Action subscribers before the registered listeners.
    /// </summary>
    private void RaiseInvalidated()
    {
        Invalidated.Raise();
        
        _invalidatedEvent.ForEachListener(l => l.OnInvalidated());
    }

    private void ScheduleToMainThread(Action action, string actionName)
    {
        _mainThreadDispatcher.ExecuteAsync(action, actionName, DispatcherPriority.Low, PublicCancellationToken.None);
    }

    private void ScheduleToUIThread(Action action, string actionName)
    {
        _uiThreadDispatcher.ExecuteAsync(action, actionName, DispatcherPriority.Low, PublicCancellationToken.None);
    }
}
