/*
 * Marks the application state active the first time any activity is created, then stops listening,
 * so IsActive stays true afterwards and later creations are not logged.
 */
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Droid.miriNex.Infrastructure.ActivityLifecycle;
using Mobile.Infrastructure.Application;

namespace Mobile.Droid.miriNex.Infrastructure.App.States;

public class AliveApplicationState : ApplicationStateBase, IAliveApplicationState
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AliveApplicationState));
    private readonly IActivitiesLifecycleEventsSource _activitiesLifecycleEventsSource;

    public AliveApplicationState(IActivitiesLifecycleEventsSource activitiesLifecycleEventsSource)
    {
        _activitiesLifecycleEventsSource = activitiesLifecycleEventsSource;
        _activitiesLifecycleEventsSource.ActivityCreated += OnActivityCreated;
    }

    private void OnActivityCreated(Android.App.Activity activity)
    {
        // Unsubscribing on the first call makes this handler run at most once.
        _activitiesLifecycleEventsSource.ActivityCreated -= OnActivityCreated;
        _logger.Info("AliveApplicationState Activated");
        IsActive = true;
    }
}
