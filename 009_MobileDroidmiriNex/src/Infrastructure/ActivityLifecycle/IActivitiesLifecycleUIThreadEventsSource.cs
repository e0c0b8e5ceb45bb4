using System;
using Android.App;

namespace Mobile.Droid.miriNex.Infrastructure.ActivityLifecycle;

/// <summary>
/// The lifecycle of the app's activities, raised on the UI thread as Android reports it.
/// </summary>
public interface IActivitiesLifecycleUIThreadEventsSource
{
    event Action<Activity> ActivityCreated;

    event Action<Activity> ActivityStarted;

    event Action<Activity> ActivityResumed;

    event Action<Activity> ActivityStopped;

    event Action<Activity> ActivityDestroyed;
}
