// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Name { get; set; }
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public bool Exported { get; set; }
		public bool NoHistory { get; set; }
		public LaunchMode LaunchMode { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false)]
	public sealed class ApplicationAttribute : Attribute
	{
		public string Name { get; set; }
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool AllowBackup { get; set; }
		public bool Debuggable { get; set; }
		public bool LargeHeap { get; set; }
		public bool HardwareAccelerated { get; set; }
		public bool UsesCleartextTraffic { get; set; }
		public string NetworkSecurityConfig { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ServiceAttribute : Attribute
	{
		public string Name { get; set; }
		public bool Enabled { get; set; } = true;
		public bool Exported { get; set; }
		public string Permission { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions) { Actions = actions; }
		public string[] Actions { get; }
		public string[] Categories { get; set; }
		public string DataScheme { get; set; }
		public string DataHost { get; set; }
		public string DataPathPrefix { get; set; }
		public string[] DataSchemes { get; set; }
		public bool AutoVerify { get; set; }
		public int Priority { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class MetaDataAttribute : Attribute
	{
		public MetaDataAttribute(string name) { Name = name; }
		public string Name { get; }
		public string Value { get; set; }
		public string Resource { get; set; }
	}

	/// <summary>
	/// The application: its context is the application context; the host makes it, calls OnCreate, and runs the main looper.
	/// </summary>
	[Register("android/app/Application")]
	public class Application : ContextWrapper
	{
		private static Application _current;
		private static AppContext _fallback;
		private readonly List<IActivityLifecycleCallbacks> _activityCallbacks = new List<IActivityLifecycleCallbacks>();

		public Application()
		{
			_current = this;
		}

		protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			_current = this;
		}

		/// <summary>The application context (a plain one until an Application exists).</summary>
		public static Context Context => (Context)_current ?? (_fallback ??= new AppContext());

		/// <summary>Posts to the main looper.</summary>
		public static SynchronizationContext SynchronizationContext { get; } = new LooperSynchronizationContext(Looper.MainLooper);

		public override Context ApplicationContext => this;

		public virtual void OnCreate() { }
		public virtual void OnTerminate() { }
		public virtual void OnLowMemory() { }
		public virtual void OnTrimMemory(TrimMemory level) { }
		public virtual void OnConfigurationChanged(Content.Res.Configuration newConfig) { }

		public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => _activityCallbacks.Add(callback);
		public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => _activityCallbacks.Remove(callback);

		internal static void Notify(Action<IActivityLifecycleCallbacks> call)
		{
			if (_current == null) return;
			foreach (var c in _current._activityCallbacks.ToList()) call(c);
		}

		public interface IActivityLifecycleCallbacks : IJavaObject
		{
			void OnActivityCreated(Activity activity, Bundle savedInstanceState);
			void OnActivityStarted(Activity activity);
			void OnActivityResumed(Activity activity);
			void OnActivityPaused(Activity activity);
			void OnActivityStopped(Activity activity);
			void OnActivitySaveInstanceState(Activity activity, Bundle outState);
			void OnActivityDestroyed(Activity activity);
		}

		private sealed class AppContext : Context
		{
			public override Context ApplicationContext => this;
		}
	}

	public enum TrimMemory { Complete = 80, Moderate = 60, Background = 40, UiHidden = 20, RunningCritical = 15, RunningLow = 10, RunningModerate = 5 }

	/// <summary>
	/// A screen: its lifecycle methods run when the host calls the Perform… methods (create, start, resume, pause, stop,
	/// destroy), in Android's order; its window holds the content view.
	/// </summary>
	[Register("android/app/Activity")]
	public class Activity : ContextWrapper
	{
		private readonly Dictionary<int, Action<Result, Intent>> _pendingResults = new Dictionary<int, Action<Result, Intent>>();
		private Window _window;

		public Activity() : base(Application.Context) { }
		protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public enum State { Initialized, Created, Started, Resumed, Paused, Stopped, Destroyed }

		public State LifecycleState { get; private set; } = State.Initialized;
		public override Context ApplicationContext => Application.Context;
		public Window Window => _window ??= new Window(this);
		public Intent Intent { get; set; } = new Intent(Intent.ActionMain);
		public virtual string Title { get; set; }
		public bool IsFinishing { get; private set; }
		public bool IsDestroyed => LifecycleState == State.Destroyed;
		public bool IsChangingConfigurations { get; internal set; }
		public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);
		public View CurrentFocus => Window.CurrentFocus;
		public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
		public Result ResultCode { get; private set; } = Result.Canceled;
		public Intent ResultData { get; private set; }
		public Activity CallingActivity { get; internal set; }

		/// <summary>Whether this activity is the first of its task (the host sets false for one started into another app's task).</summary>
		public bool IsTaskRoot { get; set; } = true;
		public Application Application => ApplicationContext as Application;

		public virtual void SetContentView(View view) => Window.SetContentView(view);
		public virtual void SetContentView(int layoutResId) => Window.SetContentView(layoutResId);
		public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);
		public void SetTheme(int resid) => Theme.ApplyStyle(resid, true);

		public void RunOnUiThread(Action action)
		{
			if (Looper.MainLooper.IsCurrentThread) action();
			else new Handler(Looper.MainLooper).Post(action);
		}

		// Lifecycle callbacks.
		protected virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState) => OnCreate(savedInstanceState);
		protected virtual void OnStart() { }
		protected virtual void OnRestart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPostResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnNewIntent(Intent intent) { }
		/// <summary>
		/// Empty in this stub, so nothing is saved; Android's default writes the view hierarchy's
		/// state into the bundle, and its OnRestoreInstanceState reads it back.
		/// </summary>
		protected virtual void OnSaveInstanceState(Bundle outState) { }
		protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
		protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
		public virtual void OnConfigurationChanged(Content.Res.Configuration newConfig) { }
		public virtual void OnWindowFocusChanged(bool hasFocus) { }
		public virtual void OnAttachedToWindow() { }
		public virtual void OnDetachedFromWindow() { }
		public virtual void OnUserInteraction() { }
		public virtual void OnLowMemory() { }
		public virtual void OnTrimMemory(TrimMemory level) { }
		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
		public virtual bool OnCreateOptionsMenu(IMenu menu) => false;

		/// <summary>Back: finishes the activity.</summary>
		public virtual void OnBackPressed() => Finish();

		public virtual bool DispatchTouchEvent(MotionEvent ev)
		{
			if (ev.ActionMasked == MotionEventActions.Down) OnUserInteraction();
			return Window.DecorView.DispatchTouchEvent(ev) || OnTouchEvent(ev);
		}

		public virtual bool OnTouchEvent(MotionEvent e) => false;

		/// <summary>
		/// Back is caught before the window sees it and OnUserInteraction is not called; Android's
		/// Activity calls OnUserInteraction first, lets the window handle the key, and reaches
		/// OnBackPressed only through OnKeyUp.
		/// </summary>
		public virtual bool DispatchKeyEvent(KeyEvent e)
		{
			if (e.KeyCode == Keycode.Back && e.Action == KeyEventActions.Up)
			{
				OnBackPressed();
				return true;
			}
			return Window.DecorView.DispatchKeyEvent(e);
		}

		// What the host calls.
		public void PerformCreate(Bundle savedInstanceState)
		{
			OnCreate(savedInstanceState);
			LifecycleState = State.Created;
			Application.Notify(c => c.OnActivityCreated(this, savedInstanceState));
			// Restores right after create here; Android calls OnRestoreInstanceState after
			// OnStart.
			if (savedInstanceState != null) OnRestoreInstanceState(savedInstanceState);
		}

		public void PerformStart()
		{
			if (LifecycleState == State.Stopped) OnRestart();
			OnStart();
			LifecycleState = State.Started;
			Application.Notify(c => c.OnActivityStarted(this));
		}

		public void PerformResume()
		{
			OnResume();
			LifecycleState = State.Resumed;
			OnPostResume();
			Window.Attach();
			// Runs on every resume, so OnAttachedToWindow repeats after each pause; Android calls
			// it once, when the window is first added.
			OnAttachedToWindow();
			OnWindowFocusChanged(true);
			Application.Notify(c => c.OnActivityResumed(this));
		}

		public void PerformPause()
		{
			OnWindowFocusChanged(false);
			OnPause();
			LifecycleState = State.Paused;
			Application.Notify(c => c.OnActivityPaused(this));
		}

		public Bundle PerformSaveInstanceState()
		{
			var outState = new Bundle();
			OnSaveInstanceState(outState);
			Application.Notify(c => c.OnActivitySaveInstanceState(this, outState));
			return outState;
		}

		public void PerformStop()
		{
			OnStop();
			LifecycleState = State.Stopped;
			Application.Notify(c => c.OnActivityStopped(this));
		}

		public void PerformDestroy()
		{
			Window.Detach();
			OnDetachedFromWindow();
			OnDestroy();
			LifecycleState = State.Destroyed;
			Application.Notify(c => c.OnActivityDestroyed(this));
		}

		public void PerformNewIntent(Intent intent) => OnNewIntent(intent);

		/// <summary>Delivers the result of an activity started for a result.</summary>
		public void DispatchActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

		public void DispatchRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
			=> OnRequestPermissionsResult(requestCode, permissions, grantResults);

		// What the activity asks of the system.
		public override void StartActivity(Intent intent) => RequestActivity(intent, -1);
		public virtual void StartActivityForResult(Intent intent, int requestCode) => RequestActivity(intent, requestCode);
		public void StartActivityForResult(Intent intent, int requestCode, Bundle options) => RequestActivity(intent, requestCode);
		/// <summary>
		/// The fill-in intent and flags are ignored; Android merges the fill-in intent's fields
		/// into the sender's intent.
		/// </summary>
		public void StartIntentSenderForResult(IntentSender intent, int requestCode, Intent fillInIntent, ActivityFlags flagsMask, ActivityFlags flagsValues, int extraFlags)
			=> RequestActivity(intent.Intent, requestCode);

		public event EventHandler<PermissionRequestEventArgs> PermissionsRequested;

		/// <summary>
		/// Only raises PermissionsRequested; no prompt is shown, and OnRequestPermissionsResult
		/// runs only when the host calls DispatchRequestPermissionsResult.
		/// </summary>
		public void RequestPermissions(string[] permissions, int requestCode)
			=> PermissionsRequested?.Invoke(this, new PermissionRequestEventArgs(permissions, requestCode));

		/// <summary>
		/// Always false here; Android returns true after the user has denied the permission without
		/// choosing not to be asked again.
		/// </summary>
		public bool ShouldShowRequestPermissionRationale(string permission) => false;

		public void SetResult(Result resultCode) => SetResult(resultCode, null);
		public void SetResult(Result resultCode, Intent data)
		{
			ResultCode = resultCode;
			ResultData = data;
		}

		public event EventHandler Finished;

		/// <summary>
		/// Only marks the activity and raises Finished; no pause, stop or destroy callback runs
		/// from here, while on Android finishing leads to them.
		/// </summary>
		public virtual void Finish()
		{
			if (IsFinishing) return;
			IsFinishing = true;
			Finished?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Both simply finish this activity; Android's FinishAffinity also finishes the activities
		/// below it in the task that share its affinity.
		/// </summary>
		public void FinishAndRemoveTask() => Finish();
		public void FinishAffinity() => Finish();
		/// <summary>
		/// Moves nothing and always returns true.
		/// </summary>
		public bool MoveTaskToBack(bool nonRoot) => true;
		/// <summary>
		/// Only sets the flag; Android destroys the activity and creates it again as a new
		/// instance.
		/// </summary>
		public void Recreate() => IsChangingConfigurations = true;
		public void OverridePendingTransition(int enterAnim, int exitAnim) { }
	}

	public class PermissionRequestEventArgs : EventArgs
	{
		public PermissionRequestEventArgs(string[] permissions, int requestCode) { Permissions = permissions; RequestCode = requestCode; }
		public string[] Permissions { get; }
		public int RequestCode { get; }
	}

	/// <summary>A window over an activity: shown, dismissed or cancelled, with its listeners.</summary>
	[Register("android/app/Dialog")]
	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		private IDialogInterfaceOnDismissListener _dismissListener;
		private IDialogInterfaceOnCancelListener _cancelListener;
		private IDialogInterfaceOnShowListener _showListener;
		private Window _window;

		public Dialog(Context context) : this(context, 0) { }
		/// <summary>
		/// The theme id is only stored; Android wraps the context in that theme.
		/// </summary>
		public Dialog(Context context, int themeResId) { Context = context; ThemeResId = themeResId; }
		protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Context Context { get; }
		public int ThemeResId { get; }
		public Window Window => _window ??= new Window(Context);
		public bool IsShowing { get; private set; }
		public bool Cancelable { get; private set; } = true;
		public bool CanceledOnTouchOutside { get; private set; } = true;
		public virtual LayoutInflater LayoutInflater => LayoutInflater.From(Context);
		public View CurrentFocus => Window.CurrentFocus;

		public event EventHandler DismissEvent;
		public event EventHandler CancelEvent;
		public event EventHandler ShowEvent;

		public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => _dismissListener = listener;
		public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => _cancelListener = listener;
		public void SetOnShowListener(IDialogInterfaceOnShowListener listener) => _showListener = listener;
		public void SetCancelable(bool flag) => Cancelable = flag;
		public void SetCanceledOnTouchOutside(bool cancel) => CanceledOnTouchOutside = cancel;
		public virtual void SetContentView(View view) => Window.SetContentView(view);
		public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
		public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);
		public virtual void SetTitle(string title) => Title = title;
		public string Title { get; private set; }

		private bool _created;
		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnStop() { }
		public virtual void OnAttachedToWindow() { }
		public virtual void OnDetachedFromWindow() { }

		public virtual void Show()
		{
			if (IsShowing) return;
			if (!_created)
			{
				_created = true;
				OnCreate(null);
			}
			OnStart();
			IsShowing = true;
			Window.Attach();
			OnAttachedToWindow();
			_showListener?.OnShow(this);
			ShowEvent?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Listeners and events run synchronously here; Android posts the cancel and dismiss
		/// messages to the dialog's handler, so its listeners run later on that looper.
		/// </summary>
		public virtual void Dismiss()
		{
			if (!IsShowing) return;
			IsShowing = false;
			Window.Detach();
			OnDetachedFromWindow();
			OnStop();
			_dismissListener?.OnDismiss(this);
			DismissEvent?.Invoke(this, EventArgs.Empty);
		}

		public virtual void Cancel()
		{
			_cancelListener?.OnCancel(this);
			CancelEvent?.Invoke(this, EventArgs.Empty);
			Dismiss();
		}

		/// <summary>Back cancels a cancelable dialog.</summary>
		public virtual void OnBackPressed()
		{
			if (Cancelable) Cancel();
		}

		/// <summary>A touch outside the content cancels it if CanceledOnTouchOutside.</summary>
		public virtual bool OnTouchEvent(MotionEvent e)
		{
			// No bounds check: any Up the decor view does not consume cancels, while Android also
			// requires the touch to fall outside the dialog's window.
			if (IsShowing && Cancelable && CanceledOnTouchOutside && e.ActionMasked == MotionEventActions.Up)
			{
				Cancel();
				return true;
			}
			return false;
		}

		public virtual bool DispatchTouchEvent(MotionEvent ev) => Window.DecorView.DispatchTouchEvent(ev) || OnTouchEvent(ev);
	}

	/// <summary>Started components that run in the background; the host creates them and delivers their commands.</summary>
	public abstract class Service : ContextWrapper
	{
		protected Service() : base(Application.Context) { }
		protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public virtual void OnCreate() { }
		public virtual void OnDestroy() { }
		public virtual IBinder OnBind(Intent intent) => null;
	}

	public sealed class IntentSender : Java.Lang.Object
	{
		internal IntentSender(Intent intent) { Intent = intent; }
		public Intent Intent { get; }
	}

	[Flags]
	public enum PendingIntentFlags { OneShot = 1073741824, NoCreate = 536870912, CancelCurrent = 268435456, UpdateCurrent = 134217728, Immutable = 67108864, Mutable = 33554432 }

	/// <summary>An intent to be started later on the app's behalf.</summary>
	public sealed class PendingIntent : Java.Lang.Object
	{
		private PendingIntent(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			Context = context;
			RequestCode = requestCode;
			Intent = intent;
			Flags = flags;
		}

		public Context Context { get; }
		public int RequestCode { get; }
		public Intent Intent { get; }
		public PendingIntentFlags Flags { get; }
		public IntentSender IntentSender => new IntentSender(Intent);

		/// <summary>
		/// Every call makes a new object and the flags are only stored; Android reuses a matching
		/// pending intent, and with NoCreate returns null when none exists.
		/// </summary>
		public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, requestCode, intent, flags);
		/// <summary>
		/// Built the same way as GetActivity, so Send starts the intent as an activity; Android
		/// delivers it as a broadcast.
		/// </summary>
		public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, requestCode, intent, flags);

		/// <summary>Starts the intent as the app would.</summary>
		public void Send() => Context.StartActivity(Intent);
	}

	public enum NotificationImportance { Unspecified = -1000, None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }

	public class NotificationChannel : Java.Lang.Object
	{
		public NotificationChannel(string id, Java.Lang.ICharSequence name, NotificationImportance importance) : this(id, name?.ToString(), importance) { }
		public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }

		public string Id { get; }
		public string Name { get; set; }
		public string Description { get; set; }
		public NotificationImportance Importance { get; set; }
		public Android.Net.Uri Sound { get; private set; }
		public bool ShouldVibrate { get; private set; }
		public bool ShowBadge { get; private set; } = true;

		/// <summary>
		/// The audio attributes are ignored.
		/// </summary>
		public void SetSound(Android.Net.Uri sound, AudioAttributes audioAttributes) => Sound = sound;
		public void EnableVibration(bool vibration) => ShouldVibrate = vibration;
		public void SetShowBadge(bool showBadge) => ShowBadge = showBadge;
	}

	public class AudioAttributes : Java.Lang.Object
	{
	}

	/// <summary>A posted notification.</summary>
	public class Notification : Java.Lang.Object
	{
		public string ChannelId { get; internal set; }
		public string Title { get; internal set; }
		public string Text { get; internal set; }
		public int SmallIcon { get; internal set; }
		public PendingIntent ContentIntent { get; internal set; }
		public bool AutoCancel { get; internal set; }
		public string Group { get; internal set; }
		public bool GroupSummary { get; internal set; }
		public Android.Net.Uri Sound { get; internal set; }
		public long[] Vibrate { get; internal set; }
		public Android.Graphics.Bitmap LargeIcon { get; internal set; }
		public Android.Widget.RemoteViews ContentView { get; internal set; }
		public Android.Widget.RemoteViews BigContentView { get; internal set; }
		public List<(int icon, string title, PendingIntent intent)> Actions { get; } = new List<(int, string, PendingIntent)>();
		public string BigText { get; internal set; }
		public long When { get; internal set; }
	}

	/// <summary>Keeps the channels and the notifications that are showing.</summary>
	public class NotificationManager : Java.Lang.Object
	{
		private readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();
		private readonly Dictionary<(string tag, int id), Notification> _active = new Dictionary<(string, int), Notification>();

		/// <summary>
		/// Always true; Android returns false when the user has blocked the app's notifications.
		/// </summary>
		public bool AreNotificationsEnabled() => true;

		public void CreateNotificationChannel(NotificationChannel channel)
		{
			lock (_channels) _channels[channel.Id] = channel;
		}

		public NotificationChannel GetNotificationChannel(string channelId)
		{
			lock (_channels) return _channels.TryGetValue(channelId, out var c) ? c : null;
		}

		public IList<NotificationChannel> NotificationChannels { get { lock (_channels) return _channels.Values.ToList(); } }

		public void Notify(int id, Notification notification) => Notify(null, id, notification);

		public void Notify(string tag, int id, Notification notification)
		{
			// Off a device nothing draws the notification shade: the host's output notes it.
			System.Console.WriteLine($"### notification: {notification.Title} | {notification.Text} | {notification.ContentIntent?.Intent?.DataString}");
			lock (_active) _active[(tag, id)] = notification;
		}

		public void Cancel(int id) => Cancel(null, id);

		public void Cancel(string tag, int id)
		{
			lock (_active) _active.Remove((tag, id));
		}

		public void CancelAll()
		{
			lock (_active) _active.Clear();
		}

		public IReadOnlyDictionary<(string tag, int id), Notification> ActiveNotifications { get { lock (_active) return new Dictionary<(string, int), Notification>(_active); } }
	}
}

namespace Android.Content
{
	public class ActivityNotFoundException : Java.Lang.RuntimeException
	{
		public ActivityNotFoundException() { }
		public ActivityNotFoundException(string message) : base(message) { }
	}
}
