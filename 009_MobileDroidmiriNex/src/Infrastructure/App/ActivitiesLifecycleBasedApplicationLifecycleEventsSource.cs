/*
 * Turns per-activity start and stop notifications into application-wide foreground and background
 * events by counting started activities: the first start raises foreground and the return to zero
 * raises background. Each transition has two audiences. Subscribers through
 * IApplicationLifecycleUIThreadEventsSource are invoked directly inside the activity callback, and
 * subscribers through IApplicationLifecycleEventsSource are handed to the main-thread dispatcher
 * and awaited. Which group runs first depends on whether the callback already runs on the
 * dispatcher's main thread. The constructor subscribes to the activity source and Dispose removes
 * those subscriptions.
 */
using Android.App;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Droid.miriNex.Infrastructure.ActivityLifecycle;
using Mobile.Droid.Infrastructure.Application;
using Mobile.Infrastructure.Application;
using System;

namespace Mobile.Droid.miriNex.Infrastructure.App;

public class ActivitiesLifecycleBasedApplicationLifecycleEventsSource : IApplicationLifecycleEventsSource, IApplicationLifecycleUIThreadEventsSource, IDisposable
{
    private readonly IActivitiesLifecycleUIThreadEventsSource _activitiesLifecycleUIThreadEventsSource;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;

    /// <summary>
    /// Count of activities between their start and stop callbacks, changed only in the two handlers
    /// below; only the 0→1 and 1→0 transitions raise events.
    /// </summary>
    private int _startedActivitiesCount;

    public ActivitiesLifecycleBasedApplicationLifecycleEventsSource(
        IActivitiesLifecycleUIThreadEventsSource activitiesLifecycleUIThreadEventsSource,
        IMainThreadDispatcher mainThreadDispatcher)
    {
        _activitiesLifecycleUIThreadEventsSource = activitiesLifecycleUIThreadEventsSource;
        _mainThreadDispatcher = mainThreadDispatcher;

        // The source keeps a reference to this object through these handlers until Dispose removes
        // them.
        _activitiesLifecycleUIThreadEventsSource.ActivityStarted += OnActivityStarted;
        _activitiesLifecycleUIThreadEventsSource.ActivityStopped += OnActivityStopped;
    }

    /// <summary>
    /// The four explicit implementations route the same-named events of the two interfaces to
    /// separate private backing events, so one object can serve both audiences.
    /// </summary>
    event Action IApplicationLifecycleEventsSource.EnterForeground
    {
        add => EnterForegroundInMainThread += value;
        remove => EnterForegroundInMainThread -= value;
    }

    event Action IApplicationLifecycleEventsSource.EnterBackground
    {
        add => EnterBackgroundInMainThread += value;
        remove => EnterBackgroundInMainThread -= value;
    }

    event Action IApplicationLifecycleUIThreadEventsSource.EnterBackground
    {
        add => EnterBackgroundInUIThread += value;
        remove => EnterBackgroundInUIThread -= value;
    }

    event Action IApplicationLifecycleUIThreadEventsSource.EnterForeground
    {
        add => EnterForegroundInUIThread += value;
        remove => EnterForegroundInUIThread -= value;
    }

    private event Action? EnterForegroundInMainThread;
    private event Action? EnterBackgroundInMainThread;
    private event Action? EnterForegroundInUIThread;
    private event Action? EnterBackgroundInUIThread;

    /// <summary>
    /// Example: A starts (count 1, foreground raised), B starts (2, ignored), A stops (1, ignored),
    /// B stops (0, background raised in OnActivityStopped).
    /// </summary>
    private async void OnActivityStarted(Activity activity)
    {
        _startedActivitiesCount++;

        if (_startedActivitiesCount is not 1)
            return;

        // When already on the main thread, UI-thread subscribers run first and main-thread ones
        // follow through the dispatcher; otherwise the dispatcher work is awaited before UI-thread
        // subscribers run.
        var isFirstLaunch = _mainThreadDispatcher.IsMainThread;

        if (isFirstLaunch)
        {
            EnterForegroundInUIThread?.Invoke();
            await _mainThreadDispatcher.TryExecuteAsyncOrSchedule(() => EnterForegroundInMainThread?.Invoke(), nameof(EnterForegroundInMainThread), PublicCancellationToken.None);
        }
        else
        {
            await _mainThreadDispatcher.TryExecuteAsyncOrSchedule(() => EnterForegroundInMainThread?.Invoke(), nameof(EnterForegroundInMainThread), PublicCancellationToken.None);
            EnterForegroundInUIThread?.Invoke();
        }
    }

    private async void OnActivityStopped(Activity activity)
    {
        // Only the drop to zero raises background; any other count returns early.
        _startedActivitiesCount--;

        if (_startedActivitiesCount is not 0)
            return;

        var isFirstBackground = _mainThreadDispatcher.IsMainThread;

        if (isFirstBackground)
        {
            EnterBackgroundInUIThread?.Invoke();
            await _mainThreadDispatcher.TryExecuteAsyncOrSchedule(() => EnterBackgroundInMainThread?.Invoke(), nameof(EnterBackgroundInMainThread), PublicCancellationToken.None);
        }
        else
        {
            await _mainThreadDispatcher.TryExecuteAsyncOrSchedule(() => EnterBackgroundInMainThread?.Invoke(), nameof(EnterBackgroundInMainThread), PublicCancellationToken.None);
            EnterBackgroundInUIThread?.Invoke();
        }
    }

    /// <summary>
    /// Unsubscribes both handlers; no flag guards against a second call.
    /// </summary>
    public void Dispose()
    {
        _activitiesLifecycleUIThreadEventsSource.ActivityStarted -= OnActivityStarted;
        _activitiesLifecycleUIThreadEventsSource.ActivityStopped -= OnActivityStopped;
    }
}
