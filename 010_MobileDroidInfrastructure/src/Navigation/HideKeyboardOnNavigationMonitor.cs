/*
 * Hides the soft keyboard before every navigation. The monitor registers for the application's
 * activity lifecycle callbacks to remember the resumed activity, and it subscribes to the
 * navigation service's BeforeNavigate. On each navigation it asks the UI dispatcher to hide the
 * keyboard of the focused view in that activity through the input method manager. Only the resume
 * and pause callbacks do any work. Dispose undoes both registrations.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views.InputMethods;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Services.Navigation;
using Core.Container;

namespace Mobile.Droid.Infrastructure.Navigation
{
	/// <summary>
	/// Follows the resumed activity through the application's lifecycle callbacks and, before each
	/// navigation, hides the keyboard of the view that has the focus there.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(IHideKeyboardOnNavigationMonitor))]
	public class HideKeyboardOnNavigationMonitor : Java.Lang.Object, IHideKeyboardOnNavigationMonitor, Android.App.Application.IActivityLifecycleCallbacks
	{
		private readonly INavigationService _navigationService;
		private readonly IUIThreadDispatcher _uiThreadDispatcher;
		private Activity _resumedActivity;

		public HideKeyboardOnNavigationMonitor(INavigationService navigationService, IUIThreadDispatcher uiThreadDispatcher)
		{
			_navigationService = navigationService;
			_uiThreadDispatcher = uiThreadDispatcher;

			(Android.App.Application.Context as Android.App.Application)?.RegisterActivityLifecycleCallbacks(this);
			_navigationService.BeforeNavigate += OnBeforeNavigate;
		}

		private void OnBeforeNavigate()
		{
			_uiThreadDispatcher.TryExecuteSyncOrSchedule(HideKeyboard, nameof(HideKeyboardOnNavigationMonitor));
		}

		private void HideKeyboard()
		{
			// With no resumed activity, no focused view or no input method service, the chain
			// yields null and nothing happens.
			var focusedView = _resumedActivity?.CurrentFocus;
			if (focusedView?.Context?.GetSystemService(Context.InputMethodService) is InputMethodManager inputMethodManager)
			{
				// The keyboard is hidden by the window token of the focused view, so the activity
				// must still hold that view when the dispatched call runs.
				inputMethodManager.HideSoftInputFromWindow(focusedView.WindowToken, HideSoftInputFlags.None);
			}
		}

		void Android.App.Application.IActivityLifecycleCallbacks.OnActivityResumed(Activity activity) => _resumedActivity = activity;

		void Android.App.Application.IActivityLifecycleCallbacks.OnActivityPaused(Activity activity)
		{
			// Only the activity stored here is cleared. A late pause from an older activity,
			// arriving after a newer one resumed, leaves the newer one in place.
			if (_resumedActivity == activity)
			{
				_resumedActivity = null;
			}
		}

		void Android.App.Application.IActivityLifecycleCallbacks.OnActivityCreated(Activity activity, Bundle savedInstanceState)
		{
		}

		void Android.App.Application.IActivityLifecycleCallbacks.OnActivityStarted(Activity activity)
		{
		}

		void Android.App.Application.IActivityLifecycleCallbacks.OnActivityStopped(Activity activity)
		{
		}

		void Android.App.Application.IActivityLifecycleCallbacks.OnActivitySaveInstanceState(Activity activity, Bundle outState)
		{
		}

		void Android.App.Application.IActivityLifecycleCallbacks.OnActivityDestroyed(Activity activity)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_navigationService.BeforeNavigate -= OnBeforeNavigate;
				(Android.App.Application.Context as Android.App.Application)?.UnregisterActivityLifecycleCallbacks(this);
			}

			base.Dispose(disposing);
		}
	}
}
