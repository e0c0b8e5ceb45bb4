using System;
using Android.App;
using Android.OS;

namespace Mobile.Droid.Infrastructure.Application.Lifecycle
{
	/// <summary>
	/// Android's activity lifecycle callbacks as events; registered with the Application, it is called
	/// on the UI thread for every activity of the app.
	/// </summary>
	public class ActivityLifecycleCallbacks : Java.Lang.Object, Android.App.Application.IActivityLifecycleCallbacks
	{
		public event Action<Activity> ActivityCreated;
		public event Action<Activity> ActivityStarted;
		public event Action<Activity> ActivityResumed;
		public event Action<Activity> ActivityPaused;
		public event Action<Activity> ActivityStopped;
		public event Action<Activity> ActivityDestroyed;

		public void OnActivityCreated(Activity activity, Bundle savedInstanceState) => ActivityCreated?.Invoke(activity);

		public void OnActivityStarted(Activity activity) => ActivityStarted?.Invoke(activity);

		public void OnActivityResumed(Activity activity) => ActivityResumed?.Invoke(activity);

		public void OnActivityPaused(Activity activity) => ActivityPaused?.Invoke(activity);

		public void OnActivityStopped(Activity activity) => ActivityStopped?.Invoke(activity);

		public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
		{
		}

		public void OnActivityDestroyed(Activity activity) => ActivityDestroyed?.Invoke(activity);
	}
}
