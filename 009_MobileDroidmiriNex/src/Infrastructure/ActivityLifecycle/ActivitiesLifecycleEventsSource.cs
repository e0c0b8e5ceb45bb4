/*
 * Adapts Android's application-wide activity callbacks into two sets of .NET events, one per
 * subscriber interface, each backed by private events of this class. The constructor wires every
 * callback and then registers the single callback object; Dispose unregisters that same object.
 * The interface accessors only route a subscriber to the matching private event. The container
 * registers one instance under both interfaces, so both sets share one registration with Android.
 */
using System;
using Android.App;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Droid.Infrastructure.Application.Lifecycle;

namespace Mobile.Droid.miriNex.Infrastructure.ActivityLifecycle;

/// <summary>
/// Registers lifecycle callbacks with the Application and raises each activity event twice: at once
/// for UI-thread subscribers, and queued to the main thread for main-thread subscribers.
/// </summary>
public sealed class ActivitiesLifecycleEventsSource : IActivitiesLifecycleEventsSource, IActivitiesLifecycleUIThreadEventsSource, IDisposable
{
    /// <summary>
    /// Registration and unregistration must receive the same instance, so it is kept for the
    /// object's lifetime.
    /// </summary>
    private readonly ActivityLifecycleCallbacks _callbacks = new();
    private readonly Android.App.Application _application;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;

    public ActivitiesLifecycleEventsSource(IDroidApplication droidApplication, IMainThreadDispatcher mainThreadDispatcher)
    {
        _mainThreadDispatcher = mainThreadDispatcher;
        // The cast throws InvalidCastException unless the supplied IDroidApplication is an Android
        // Application object.
        _application = (Android.App.Application)droidApplication;

        // Handlers are attached before registration, so no callback arrives unwired. The event
        // name only labels the work handed to the dispatcher.
        _callbacks.ActivityCreated += activity => Raise(activity, UIThreadActivityCreated, MainThreadActivityCreated, nameof(IActivitiesLifecycleEventsSource.ActivityCreated));
        _callbacks.ActivityStarted += activity => Raise(activity, UIThreadActivityStarted, MainThreadActivityStarted, nameof(IActivitiesLifecycleEventsSource.ActivityStarted));
        // Resumed reaches only UI-thread subscribers; IActivitiesLifecycleEventsSource exposes no
        // resumed event.
        _callbacks.ActivityResumed += activity => UIThreadActivityResumed?.Invoke(activity);
        _callbacks.ActivityStopped += activity => Raise(activity, UIThreadActivityStopped, MainThreadActivityStopped, nameof(IActivitiesLifecycleEventsSource.ActivityStopped));
        _callbacks.ActivityDestroyed += activity => Raise(activity, UIThreadActivityDestroyed, MainThreadActivityDestroyed, nameof(IActivitiesLifecycleEventsSource.ActivityDestroyed));

        _application.RegisterActivityLifecycleCallbacks(_callbacks);
    }

    private event Action<Activity> UIThreadActivityCreated;
    private event Action<Activity> UIThreadActivityStarted;
    private event Action<Activity> UIThreadActivityResumed;
    private event Action<Activity> UIThreadActivityStopped;
    private event Action<Activity> UIThreadActivityDestroyed;
    private event Action<Activity> MainThreadActivityCreated;
    private event Action<Activity> MainThreadActivityStarted;
    private event Action<Activity> MainThreadActivityStopped;
    private event Action<Activity> MainThreadActivityDestroyed;

    event Action<Activity> IActivitiesLifecycleUIThreadEventsSource.ActivityCreated
    {
        add => UIThreadActivityCreated += value;
        remove => UIThreadActivityCreated -= value;
    }

    event Action<Activity> IActivitiesLifecycleUIThreadEventsSource.ActivityStarted
    {
        add => UIThreadActivityStarted += value;
        remove => UIThreadActivityStarted -= value;
    }

    event Action<Activity> IActivitiesLifecycleUIThreadEventsSource.ActivityResumed
    {
        add => UIThreadActivityResumed += value;
        remove => UIThreadActivityResumed -= value;
    }

    event Action<Activity> IActivitiesLifecycleUIThreadEventsSource.ActivityStopped
    {
        add => UIThreadActivityStopped += value;
        remove => UIThreadActivityStopped -= value;
    }

    event Action<Activity> IActivitiesLifecycleUIThreadEventsSource.ActivityDestroyed
    {
        add => UIThreadActivityDestroyed += value;
        remove => UIThreadActivityDestroyed -= value;
    }

    /// <summary>
    /// Main-thread subscribers are reached only through the dispatcher call in Raise, never
    /// directly from the Android callback.
    /// </summary>
    event Action<Activity> IActivitiesLifecycleEventsSource.ActivityCreated
    {
        add => MainThreadActivityCreated += value;
        remove => MainThreadActivityCreated -= value;
    }

    event Action<Activity> IActivitiesLifecycleEventsSource.ActivityStarted
    {
        add => MainThreadActivityStarted += value;
        remove => MainThreadActivityStarted -= value;
    }

    event Action<Activity> IActivitiesLifecycleEventsSource.ActivityStopped
    {
        add => MainThreadActivityStopped += value;
        remove => MainThreadActivityStopped -= value;
    }

    event Action<Activity> IActivitiesLifecycleEventsSource.ActivityDestroyed
    {
        add => MainThreadActivityDestroyed += value;
        remove => MainThreadActivityDestroyed -= value;
    }

    /// <summary>
    /// The handler arguments are the event fields' values at callback time. Subscribers added after
    /// the callback fires miss the dispatched call, and ones removed in the meantime still receive
    /// it.
    /// </summary>
    private void Raise(Activity activity, Action<Activity> uiThreadHandlers, Action<Activity> mainThreadHandlers, string eventName)
    {
        // UI-thread subscribers run first, inside the Android callback, before anything is handed
        // to the dispatcher.
        uiThreadHandlers?.Invoke(activity);

        // With no main-thread subscribers, nothing is dispatched.
        if (mainThreadHandlers is not null)
        {
            _mainThreadDispatcher.TryExecuteSyncOrSchedule(() => mainThreadHandlers(activity), nameof(ActivitiesLifecycleEventsSource) + "." + eventName,
                PublicCancellationToken.None);
        }
    }

    /// <summary>
    /// After this, Android stops calling _callbacks. Work already handed to the dispatcher was
    /// given PublicCancellationToken.None and is not withdrawn here.
    /// </summary>
    public void Dispose() => _application.UnregisterActivityLifecycleCallbacks(_callbacks);
}
