// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
// Google Play services, Firebase and the other vendor SDKs: the stand-in device has no Play services; each service
// works from what the host supplies (a token source, sign-in accounts) and fails as on such a device otherwise.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Gms.Tasks
{
	public interface IOnSuccessListener : IJavaObject
	{
		void OnSuccess(Java.Lang.Object result);
	}

	public interface IOnFailureListener : IJavaObject
	{
		void OnFailure(Java.Lang.Exception e);
	}

	public interface IOnCanceledListener : IJavaObject
	{
		void OnCanceled();
	}

	public interface IOnCompleteListener : IJavaObject
	{
		void OnComplete(Task task);
	}

	/// <summary>An asynchronous result: listeners added before or after completion run (on the main looper) once it completes.</summary>
	public abstract class Task : Java.Lang.Object
	{
		public abstract bool IsComplete { get; }
		public abstract bool IsSuccessful { get; }
		public abstract bool IsCanceled { get; }
		public abstract Java.Lang.Object Result { get; }
		public abstract Java.Lang.Exception Exception { get; }
		public abstract Task AddOnSuccessListener(IOnSuccessListener listener);
		public abstract Task AddOnFailureListener(IOnFailureListener listener);
		public abstract Task AddOnCanceledListener(IOnCanceledListener listener);
		public abstract Task AddOnCompleteListener(IOnCompleteListener listener);
	}

	public sealed class TaskCompletionSource : Java.Lang.Object
	{
		private readonly CompletionTask _task = new CompletionTask();
		public Task Task => _task;
		public void SetResult(Java.Lang.Object result) { if (!TrySetResult(result)) throw new Java.Lang.IllegalStateException("Task is already complete"); }
		public bool TrySetResult(Java.Lang.Object result) => _task.Complete(result, null, false);
		public void SetException(Java.Lang.Exception e) { if (!TrySetException(e)) throw new Java.Lang.IllegalStateException("Task is already complete"); }
		public bool TrySetException(Java.Lang.Exception e) => _task.Complete(null, e, false);
		public bool TrySetCanceled() => _task.Complete(null, null, true);

		private sealed class CompletionTask : Task
		{
			private readonly List<Action> _pending = new List<Action>();
			private bool _complete;
			private bool _canceled;
			private Java.Lang.Object _result;
			private Java.Lang.Exception _exception;

			public override bool IsComplete { get { lock (_pending) return _complete; } }
			public override bool IsSuccessful { get { lock (_pending) return _complete && !_canceled && _exception == null; } }
			public override bool IsCanceled { get { lock (_pending) return _canceled; } }
			public override Java.Lang.Exception Exception { get { lock (_pending) return _exception; } }

			public override Java.Lang.Object Result
			{
				get
				{
					lock (_pending)
					{
						if (!_complete) throw new Java.Lang.IllegalStateException("Task is not yet complete");
						// A canceled task's Result throws IllegalStateException in this stub,
						// unlike Play services, which throws CancellationException.
						if (_canceled) throw new Java.Lang.IllegalStateException("Task is canceled");
						// A failed task's Result throws a plain RuntimeException that carries only
						// the failure's message, unlike Play services, which throws
						// RuntimeExecutionException with the failure as its cause.
						if (_exception != null) throw new Java.Lang.RuntimeException(_exception.Message);
						return _result;
					}
				}
			}

			public bool Complete(Java.Lang.Object result, Java.Lang.Exception exception, bool canceled)
			{
				List<Action> run;
				lock (_pending)
				{
					if (_complete) return false;
					_complete = true;
					_result = result;
					_exception = exception;
					_canceled = canceled;
					run = _pending.ToList();
					_pending.Clear();
				}
				foreach (var a in run) Post(a);
				return true;
			}

			private static void Post(Action action) => new Handler(Looper.MainLooper).Post(action);

			private Task When(Action action)
			{
				lock (_pending)
				{
					if (!_complete)
					{
						_pending.Add(action);
						return this;
					}
				}
				Post(action);
				return this;
			}

			public override Task AddOnSuccessListener(IOnSuccessListener listener) => When(() => { if (IsSuccessful) listener.OnSuccess(_result); });
			public override Task AddOnFailureListener(IOnFailureListener listener) => When(() => { if (_exception != null) listener.OnFailure(_exception); });
			public override Task AddOnCanceledListener(IOnCanceledListener listener) => When(() => { if (_canceled) listener.OnCanceled(); });
			public override Task AddOnCompleteListener(IOnCompleteListener listener) => When(() => listener.OnComplete(this));

			/// <summary>Completion without the main looper, for awaiting.</summary>
			internal void OnCompleted(Action continuation)
			{
				lock (_pending)
				{
					if (!_complete)
					{
						_pending.Add(continuation);
						return;
					}
				}
				continuation();
			}
		}

		internal static void OnCompleted(Task task, Action continuation)
		{
			if (task is CompletionTask c) c.OnCompleted(continuation);
			else task.AddOnCompleteListener(new CompleteListener(continuation));
		}

		private sealed class CompleteListener : Java.Lang.Object, IOnCompleteListener
		{
			private readonly Action _action;
			public CompleteListener(Action action) { _action = action; }
			public void OnComplete(Task task) => _action();
		}
	}

	public static class Tasks
	{
		public static Task ForResult(Java.Lang.Object result)
		{
			var source = new TaskCompletionSource();
			source.SetResult(result);
			return source.Task;
		}

		public static Task ForException(Java.Lang.Exception e)
		{
			var source = new TaskCompletionSource();
			source.SetException(e);
			return source.Task;
		}
	}
}

namespace Android.Gms.Extensions
{
	/// <summary>Lets a Play services task be awaited: the result, or the task's exception thrown.</summary>
	public static class TasksExtensions
	{
		public static TaskAwaiter GetAwaiter(this Android.Gms.Tasks.Task task) => new TaskAwaiter(task);

		public static async System.Threading.Tasks.Task<TResult> AsAsync<TResult>(this Android.Gms.Tasks.Task task) where TResult : Java.Lang.Object
			=> (TResult)await task;

		public readonly struct TaskAwaiter : INotifyCompletion
		{
			private readonly Android.Gms.Tasks.Task _task;
			public TaskAwaiter(Android.Gms.Tasks.Task task) { _task = task; }
			public bool IsCompleted => _task.IsComplete;
			public void OnCompleted(Action continuation) => Android.Gms.Tasks.TaskCompletionSource.OnCompleted(_task, continuation);

			public System.Threading.Tasks.Task<Java.Lang.Object> AsTask()
			{
				var task = _task;
				var source = new System.Threading.Tasks.TaskCompletionSource<Java.Lang.Object>();
				var self = this;
				OnCompleted(() =>
				{
					try { source.TrySetResult(self.GetResult()); }
					catch (System.Threading.Tasks.TaskCanceledException) { source.TrySetCanceled(); }
					catch (System.Exception e) { source.TrySetException(e); }
				});
				return source.Task;
			}

			public Java.Lang.Object GetResult()
			{
				if (_task.IsCanceled) throw new System.Threading.Tasks.TaskCanceledException();
				if (_task.Exception != null) throw _task.Exception;
				return _task.Result;
			}
		}
	}
}

namespace Android.Gms.Common
{
	public static class ConnectionResult
	{
		public const int Success = 0;
		public const int ServiceMissing = 1;
		public const int ServiceVersionUpdateRequired = 2;
		public const int ServiceDisabled = 3;
	}

	/// <summary>Whether Play services are on the device: not, unless the host says so (ANDROID_PLAY_SERVICES=1).</summary>
	public class GoogleApiAvailability : Java.Lang.Object
	{
		public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

		public static bool IsInstalled => System.Environment.GetEnvironmentVariable("ANDROID_PLAY_SERVICES") == "1";

		public int IsGooglePlayServicesAvailable(Context context) => IsInstalled ? ConnectionResult.Success : ConnectionResult.ServiceMissing;
	}
}

namespace Android.Gms.Common.Apis
{
	public enum ConnectionResults
	{
		ApiUnavailable = 16, Canceled = 13, DeveloperError = 10, InternalError = 8, Interrupted = 15, InvalidAccount = 5,
		LicenseCheckFailed = 11, NetworkError = 7, ResolutionRequired = 6, RestrictedProfile = 20, ServiceDisabled = 3,
		ServiceInvalid = 9, ServiceMissing = 1, ServiceMissingPermission = 19, ServiceUpdating = 18,
		ServiceVersionUpdateRequired = 2, SignInFailed = 17, SignInRequired = 4, Timeout = 14
	}

	public static class CommonStatusCodes
	{
		public const int Success = 0;
		public const int SignInRequired = 4;
		public const int NetworkError = 7;
		public const int InternalError = 8;
		public const int DeveloperError = 10;
		public const int Error = 13;
		public const int Interrupted = 14;
		public const int Timeout = 15;
		public const int Canceled = 16;
		public const int ApiNotConnected = 17;
	}

	/// <summary>A result status (kept in result bundles under "googleSignInStatus").</summary>
	public sealed class Statuses : Java.Lang.Object, IParcelable
	{
		public Statuses(int statusCode) : this(statusCode, null) { }
		public Statuses(int statusCode, string statusMessage) { StatusCode = statusCode; StatusMessage = statusMessage; }
		public int StatusCode { get; }
		public string StatusMessage { get; }
		public bool IsSuccess => StatusCode <= 0;
		public bool IsCanceled => StatusCode == CommonStatusCodes.Canceled;
	}

	public class ApiException : Java.Lang.Exception
	{
		public ApiException(Statuses status) : base($"{status.StatusCode}: {status.StatusMessage}") { Status = status; }
		public Statuses Status { get; }
		public int StatusCode => Status.StatusCode;
	}
}

namespace Android.Gms.Auth.Api.SignIn
{
	/// <summary>A Google account that signed in (read from the sign-in activity's result).</summary>
	public class GoogleSignInAccount : Java.Lang.Object, IParcelable
	{
		public GoogleSignInAccount(string email, string id, string idToken, string displayName)
		{
			Email = email;
			Id = id;
			IdToken = idToken;
			DisplayName = displayName;
		}

		public string Email { get; }
		public string Id { get; }
		public string IdToken { get; }
		public string DisplayName { get; }
		public Android.Accounts.Account Account => Email == null ? null : new Android.Accounts.Account(Email, "com.google");
	}

	public class GoogleSignInOptions : Java.Lang.Object
	{
		public static GoogleSignInOptions DefaultSignIn { get; } = new GoogleSignInOptions();

		public bool RequestsEmail { get; private set; }
		public bool RequestsProfile { get; private set; }
		public string ServerClientId { get; private set; }
		public IReadOnlyList<string> Scopes { get; private set; } = Array.Empty<string>();

		public sealed class Builder : Java.Lang.Object
		{
			/// <summary>
			/// Build returns this same instance every time, so builder calls made after Build still
			/// change options already built; the Play services builder gives a new, separate object
			/// on each Build.
			/// </summary>
			private readonly GoogleSignInOptions _options = new GoogleSignInOptions();
			public Builder(GoogleSignInOptions options)
			{
				_options.RequestsEmail = options.RequestsEmail;
				_options.RequestsProfile = options.RequestsProfile;
				_options.ServerClientId = options.ServerClientId;
				_options.Scopes = options.Scopes;
			}
			public Builder RequestEmail() { _options.RequestsEmail = true; return this; }
			public Builder RequestProfile() { _options.RequestsProfile = true; return this; }
			/// <summary>
			/// RequestIdToken and RequestServerAuthCode both only store the client ID, so the
			/// options cannot tell which one was asked for, unlike Play services, which records
			/// each request separately.
			/// </summary>
			public Builder RequestIdToken(string serverClientId) { _options.ServerClientId = serverClientId; return this; }
			public Builder RequestServerAuthCode(string serverClientId) { _options.ServerClientId = serverClientId; return this; }
			public GoogleSignInOptions Build() => _options;
		}
	}

	/// <summary>Signs in by starting the sign-in activity (the host plays it) and signs out.</summary>
	public class GoogleSignInClient : Java.Lang.Object
	{
		internal GoogleSignInClient(Context context, GoogleSignInOptions options) { Context = context; Options = options; }

		public Context Context { get; }
		public GoogleSignInOptions Options { get; }

		public Intent SignInIntent
		{
			get
			{
				var intent = new Intent(GoogleSignIn.ActionSignIn);
				intent.PutExtra("serverClientId", Options.ServerClientId);
				intent.PutExtra("requestEmail", Options.RequestsEmail);
				return intent;
			}
		}

		public Android.Gms.Tasks.Task SignOut()
		{
			GoogleSignIn.LastSignedInAccount = null;
			return Android.Gms.Tasks.Tasks.ForResult(null);
		}

		public async System.Threading.Tasks.Task SignOutAsync() => await Android.Gms.Extensions.TasksExtensions.GetAwaiter(SignOut()).AsTask();
	}

	public static class GoogleSignIn
	{
		public const string ActionSignIn = "com.google.android.gms.auth.GOOGLE_SIGN_IN";

		/// <summary>
		/// Without Play services the sign-in activity (part of the sign-in library) answers at once:
		/// canceled, with the status ServiceMissing under "googleSignInStatus". With Play services the
		/// host plays the activity.
		/// </summary>
		static GoogleSignIn()
		{
			Context.ActivityStartRequested += (_, e) =>
			{
				if (e.Intent?.Action != ActionSignIn || e.Context is not Activity activity || Android.Gms.Common.GoogleApiAvailability.IsInstalled)
				{
					return;
				}

				var result = new Intent();
				result.PutExtra("googleSignInStatus", new Android.Gms.Common.Apis.Statuses((int)Android.Gms.Common.Apis.ConnectionResults.ServiceMissing, "Google Play services is missing"));
				new Handler(Looper.MainLooper).Post(() => activity.DispatchActivityResult(e.RequestCode, Result.Canceled, result));
			};
		}

		internal static GoogleSignInAccount LastSignedInAccount { get; set; }

		public static GoogleSignInClient GetClient(Context context, GoogleSignInOptions options) => new GoogleSignInClient(context, options);

		/// <summary>
		/// The context is ignored, and the account lives only in memory for this process, so it is
		/// null after a restart; Play services keeps the last signed-in account across runs.
		/// </summary>
		public static GoogleSignInAccount GetLastSignedInAccount(Context context) => LastSignedInAccount;

		/// <summary>The account in a sign-in result: extras "authAccount" (e-mail), "id", "idToken", "displayName"; else the status under "googleSignInStatus".</summary>
		public static Android.Gms.Tasks.Task GetSignedInAccountFromIntent(Intent data)
		{
			var extras = data?.Extras;
			var email = extras?.GetString("authAccount");
			if (email == null)
			{
				var status = extras?.Get("googleSignInStatus") as Android.Gms.Common.Apis.Statuses ?? new Android.Gms.Common.Apis.Statuses(Android.Gms.Common.Apis.CommonStatusCodes.InternalError);
				return Android.Gms.Tasks.Tasks.ForException(new Android.Gms.Common.Apis.ApiException(status));
			}
			// When the result has no "id" extra, the e-mail stands in as the account id, which
			// Play services does not do.
			LastSignedInAccount = new GoogleSignInAccount(email, extras.GetString("id") ?? email, extras.GetString("idToken"), extras.GetString("displayName"));
			return Android.Gms.Tasks.Tasks.ForResult(LastSignedInAccount);
		}
	}
}

namespace Android.Gms.Auth.Api.Identity
{
	public sealed class BeginSignInRequest : Java.Lang.Object
	{
		public GoogleIdTokenRequestOptions IdTokenRequestOptions { get; private set; }
		public bool AutoSelectEnabled { get; private set; }

		public sealed class Builder : Java.Lang.Object
		{
			private readonly BeginSignInRequest _request = new BeginSignInRequest();
			public Builder SetGoogleIdTokenRequestOptions(GoogleIdTokenRequestOptions options) { _request.IdTokenRequestOptions = options; return this; }
			public Builder SetAutoSelectEnabled(bool enabled) { _request.AutoSelectEnabled = enabled; return this; }
			public BeginSignInRequest Build() => _request;
		}

		public sealed class GoogleIdTokenRequestOptions : Java.Lang.Object
		{
			public bool IsSupported { get; private set; }
			public string ServerClientId { get; private set; }
			public bool FilterByAuthorizedAccounts { get; private set; }

			public sealed class Builder : Java.Lang.Object
			{
				private readonly GoogleIdTokenRequestOptions _options = new GoogleIdTokenRequestOptions();
				public Builder SetSupported(bool supported) { _options.IsSupported = supported; return this; }
				public Builder SetServerClientId(string serverClientId) { _options.ServerClientId = serverClientId; return this; }
				public Builder SetFilterByAuthorizedAccounts(bool filter) { _options.FilterByAuthorizedAccounts = filter; return this; }
				public GoogleIdTokenRequestOptions Build() => _options;
			}
		}
	}

	public sealed class BeginSignInResult : Java.Lang.Object
	{
		internal BeginSignInResult(PendingIntent pendingIntent) { PendingIntent = pendingIntent; }
		public PendingIntent PendingIntent { get; }
	}

	public sealed class SignInCredential : Java.Lang.Object
	{
		internal SignInCredential(string id, string idToken, string displayName) { Id = id; GoogleIdToken = idToken; DisplayName = displayName; }
		public string Id { get; }
		public string GoogleIdToken { get; }
		public string DisplayName { get; }
	}

	public interface ISignInClient : IJavaObject, Java.Interop.IJavaPeerable
	{
		Android.Gms.Tasks.Task BeginSignIn(BeginSignInRequest signInRequest);
		SignInCredential GetSignInCredentialFromIntent(Intent data);
		Android.Gms.Tasks.Task SignOut();
	}

	public static class Identity
	{
		public const string ActionOneTapSignIn = "com.google.android.gms.auth.api.identity.BEGIN_SIGN_IN";

		public static ISignInClient GetSignInClient(Activity activity) => new SignInClient(activity);
		public static ISignInClient GetSignInClient(Context context) => new SignInClient(context);

		/// <summary>One-tap sign-in: needs Play services; the credential comes back in the activity result's extras ("id", "idToken", "displayName").</summary>
		private sealed class SignInClient : Java.Lang.Object, ISignInClient
		{
			private readonly Context _context;
			public SignInClient(Context context) { _context = context; }

			public Android.Gms.Tasks.Task BeginSignIn(BeginSignInRequest signInRequest)
			{
				if (!Android.Gms.Common.GoogleApiAvailability.IsInstalled)
					return Android.Gms.Tasks.Tasks.ForException(new Android.Gms.Common.Apis.ApiException(new Android.Gms.Common.Apis.Statuses((int)Android.Gms.Common.Apis.ConnectionResults.ServiceMissing, "Google Play services is missing")));
				var intent = new Intent(ActionOneTapSignIn);
				intent.PutExtra("serverClientId", signInRequest.IdTokenRequestOptions?.ServerClientId);
				return Android.Gms.Tasks.Tasks.ForResult(new BeginSignInResult(PendingIntent.GetActivity(_context, 0, intent, PendingIntentFlags.Immutable)));
			}

			public SignInCredential GetSignInCredentialFromIntent(Intent data)
			{
				var extras = data?.Extras;
				var id = extras?.GetString("id");
				if (id == null) throw new Android.Gms.Common.Apis.ApiException(extras?.Get("googleSignInStatus") as Android.Gms.Common.Apis.Statuses ?? new Android.Gms.Common.Apis.Statuses(Android.Gms.Common.Apis.CommonStatusCodes.InternalError));
				return new SignInCredential(id, extras.GetString("idToken"), extras.GetString("displayName"));
			}

			public Android.Gms.Tasks.Task SignOut() => Android.Gms.Tasks.Tasks.ForResult(null);
		}
	}
}

namespace Android.Gms.Maps
{
	public interface IOnMapReadyCallback : IJavaObject
	{
		void OnMapReady(GoogleMap googleMap);
	}

	/// <summary>A map: its camera and markers are kept; nothing is drawn.</summary>
	public sealed class GoogleMap : Java.Lang.Object
	{
		public List<Model.MarkerOptions> Markers { get; } = new List<Model.MarkerOptions>();
		public Model.LatLng CameraTarget { get; private set; }
		public float CameraZoom { get; private set; }
		/// <summary>
		/// Returns the options passed in rather than a Marker object, as the Maps SDK does; Clear
		/// below empties only this list.
		/// </summary>
		public Model.MarkerOptions AddMarker(Model.MarkerOptions options) { Markers.Add(options); return options; }
		public void Clear() => Markers.Clear();
		public void MoveCamera(CameraUpdate update) { CameraTarget = update.Target; CameraZoom = update.Zoom; }
		public UiSettings UiSettings { get; } = new UiSettings();
	}

	public sealed class UiSettings : Java.Lang.Object
	{
		public bool ScrollGesturesEnabled { get; set; } = true;
		public bool ZoomGesturesEnabled { get; set; } = true;
		public bool MapToolbarEnabled { get; set; } = true;
	}

	public sealed class CameraUpdate : Java.Lang.Object
	{
		internal CameraUpdate(Model.LatLng target, float zoom) { Target = target; Zoom = zoom; }
		public Model.LatLng Target { get; }
		public float Zoom { get; }
	}

	public static class CameraUpdateFactory
	{
		public static CameraUpdate NewLatLngZoom(Model.LatLng latLng, float zoom) => new CameraUpdate(latLng, zoom);
	}

	public static class MapsInitializer
	{
		/// <summary>
		/// Does nothing here; the Maps SDK initializes itself at this call.
		/// </summary>
		public static void Initialize(Context context) { }
	}

	/// <summary>A map view: GetMapAsync gives its map on the main looper.</summary>
	[Register("com/google/android/gms/maps/MapView")]
	public class MapView : Android.Widget.FrameLayout
	{
		private readonly GoogleMap _map = new GoogleMap();

		public MapView(Context context) : base(context) { }
		public MapView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public void GetMapAsync(IOnMapReadyCallback callback) => Post(() => callback.OnMapReady(_map));
		/// <summary>
		/// These lifecycle methods are empty here, whereas the Maps SDK needs them forwarded to
		/// drive the view; leaving them out has no effect in this stub.
		/// </summary>
		public void OnCreate(Bundle savedInstanceState) { }
		public void OnStart() { }
		public void OnResume() { }
		public void OnPause() { }
		public void OnStop() { }
		public void OnDestroy() { }
		public void OnLowMemory() { }
		public void OnSaveInstanceState(Bundle outState) { }
	}
}

namespace Android.Gms.Maps.Model
{
	public sealed class LatLng : Java.Lang.Object
	{
		public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
		public double Latitude { get; }
		public double Longitude { get; }
	}

	public sealed class MarkerOptions : Java.Lang.Object
	{
		public LatLng Position { get; private set; }
		public string Title { get; private set; }
		public MarkerOptions SetPosition(LatLng latLng) { Position = latLng; return this; }
		public MarkerOptions SetTitle(string title) { Title = title; return this; }
	}
}

namespace Firebase.Messaging
{
	/// <summary>A push message: its data, sender and id.</summary>
	public class RemoteMessage : Java.Lang.Object
	{
		public RemoteMessage(IDictionary<string, string> data, string from = null, string messageId = null)
		{
			Data = new Dictionary<string, string>(data);
			From = from;
			MessageId = messageId;
		}

		public IDictionary<string, string> Data { get; }
		public string From { get; }
		public string MessageId { get; }
	}

	/// <summary>Receives push messages and new tokens; the host delivers them.</summary>
	public class FirebaseMessagingService : Service
	{
		public FirebaseMessagingService() { }
		protected FirebaseMessagingService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public virtual void OnMessageReceived(RemoteMessage message) { }
		public virtual void OnNewToken(string token) { }
		public virtual void OnDeletedMessages() { }
	}

	/// <summary>The push token: from the host's token source (FirebaseMessaging.TokenSource); without one, as on a device without Play services, it fails.</summary>
	public class FirebaseMessaging : Java.Lang.Object
	{
		public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

		/// <summary>The registration token: with Play services (ANDROID_PLAY_SERVICES=1) one made for this run, else none; the host may change it.</summary>
		public static Func<string> TokenSource { get; set; } = Android.Gms.Common.GoogleApiAvailability.IsInstalled ? () => _token : null;

		private static readonly string _token = "standin-" + System.Guid.NewGuid().ToString("N");

		/// <summary>
		/// The push that the host sends (ANDROID_PUSH="IN|key=value|key=value…"): IN seconds after the app first asks for its
		/// token, its data reach the app's messaging service (in the assembly of its Application class) on a worker thread, as Firebase delivers a data message.
		/// </summary>
		static FirebaseMessaging()
		{
			if (System.Environment.GetEnvironmentVariable("ANDROID_PUSH")?.Split('|') is not [var delay, .. var entries]) return;
			var data = entries.Select(e => e.Split('=', 2)).ToDictionary(e => e[0], e => e.Length > 1 ? e[1] : "");
			System.Threading.Tasks.Task.Delay(System.TimeSpan.FromSeconds(double.Parse(delay, System.Globalization.CultureInfo.InvariantCulture))).ContinueWith(_ =>
			{
				var service = Android.App.Application.Context.GetType().Assembly.GetTypes()
					.First(t => t.IsSubclassOf(typeof(FirebaseMessagingService)) && !t.IsAbstract);
				((FirebaseMessagingService)System.Activator.CreateInstance(service)).OnMessageReceived(new RemoteMessage(data));
			});
		}

		public bool AutoInitEnabled { get; set; } = true;

		public Android.Gms.Tasks.Task GetToken()
		{
			var source = TokenSource;
			if (source == null) return Android.Gms.Tasks.Tasks.ForException(new Java.IO.IOException("SERVICE_NOT_AVAILABLE"));
			var completion = new Android.Gms.Tasks.TaskCompletionSource();
			System.Threading.Tasks.Task.Run(() =>
			{
				try { completion.SetResult(new Java.Lang.String(source())); }
				catch (System.Exception e) { completion.SetException(new Java.IO.IOException(e.Message)); }
			});
			return completion.Task;
		}

		/// <summary>
		/// These calls succeed at once, even without Play services, where GetToken fails;
		/// DeleteToken leaves the token as it was, whereas Firebase deletes it so that the next
		/// GetToken gives a new one.
		/// </summary>
		public Android.Gms.Tasks.Task DeleteToken() => Android.Gms.Tasks.Tasks.ForResult(null);
		public Android.Gms.Tasks.Task SubscribeToTopic(string topic) => Android.Gms.Tasks.Tasks.ForResult(null);
		public Android.Gms.Tasks.Task UnsubscribeFromTopic(string topic) => Android.Gms.Tasks.Tasks.ForResult(null);
	}
}

namespace Firebase.Crashlytics
{
	/// <summary>Crash reporting: logs, custom keys and recorded exceptions are kept in memory (while collection is enabled).</summary>
	public class FirebaseCrashlytics : Java.Lang.Object
	{
		private readonly List<string> _log = new List<string>();
		private readonly Dictionary<string, string> _keys = new Dictionary<string, string>();
		private readonly List<Java.Lang.Throwable> _exceptions = new List<Java.Lang.Throwable>();

		public static FirebaseCrashlytics Instance { get; } = new FirebaseCrashlytics();

		/// <summary>
		/// Collection starts disabled in this stub, so Log and RecordException drop everything
		/// until it is enabled; Crashlytics collects by default unless the app's manifest turns it
		/// off.
		/// </summary>
		public bool CollectionEnabled { get; private set; }
		public string UserId { get; private set; }
		public IReadOnlyList<string> LogLines { get { lock (_log) return _log.ToList(); } }
		public IReadOnlyDictionary<string, string> CustomKeys { get { lock (_keys) return new Dictionary<string, string>(_keys); } }
		public IReadOnlyList<Java.Lang.Throwable> RecordedExceptions { get { lock (_exceptions) return _exceptions.ToList(); } }

		public void SetCrashlyticsCollectionEnabled(bool enabled) => CollectionEnabled = enabled;
		/// <summary>
		/// A null Boolean disables collection here, unlike Crashlytics, where null clears the
		/// override and falls back to the manifest setting.
		/// </summary>
		public void SetCrashlyticsCollectionEnabled(Java.Lang.Boolean enabled) => CollectionEnabled = enabled?.BooleanValue() ?? false;
		public void SetUserId(string identifier) => UserId = identifier;

		public void Log(string message)
		{
			if (!CollectionEnabled) return;
			lock (_log) _log.Add(message);
		}

		public void SetCustomKey(string key, string value) { lock (_keys) _keys[key] = value; }
		public void SetCustomKey(string key, bool value) => SetCustomKey(key, value ? "true" : "false");
		public void SetCustomKey(string key, int value) => SetCustomKey(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		public void SetCustomKey(string key, long value) => SetCustomKey(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));

		public void RecordException(Java.Lang.Throwable throwable)
		{
			if (!CollectionEnabled) return;
			lock (_exceptions) _exceptions.Add(throwable);
		}
	}
}

namespace Firebase.DynamicLinks
{
	public class PendingDynamicLinkData : Java.Lang.Object
	{
		internal PendingDynamicLinkData(Android.Net.Uri link) { Link = link; }
		public Android.Net.Uri Link { get; }
	}

	/// <summary>Reads a long dynamic link (https://….page.link/?link=DEEP_LINK…) from an intent's data; other intents give no link.</summary>
	public class FirebaseDynamicLinks : Java.Lang.Object
	{
		public static FirebaseDynamicLinks Instance { get; } = new FirebaseDynamicLinks();

		/// <summary>
		/// Only long links on a .page.link host are read, by their "link" query parameter; short
		/// links, which Firebase resolves through its server, give a null link here.
		/// </summary>
		public Android.Gms.Tasks.Task GetDynamicLink(Intent intent)
		{
			var data = intent?.Data;
			var deepLink = data?.Host != null && data.Host.EndsWith(".page.link", StringComparison.OrdinalIgnoreCase) ? data.GetQueryParameter("link") : null;
			return Android.Gms.Tasks.Tasks.ForResult(deepLink == null ? null : new PendingDynamicLinkData(Android.Net.Uri.Parse(deepLink)));
		}
	}
}

namespace BranchSDK
{
	public class BranchError : Java.Lang.Object
	{
		public BranchError(int errorCode, string errorMessage) { ErrorCode = errorCode; ErrorMessage = errorMessage; }
		public int ErrorCode { get; }
		public string ErrorMessage { get; }
	}

	public interface IBranchSessionInterface
	{
		void InitSessionComplete(Dictionary<string, object> data);
		void SessionRequestError(BranchError error);
	}
}

namespace Com.Airbnb.Lottie
{
	/// <summary>An animation from a Lottie file in the assets: the file, its progress and whether it plays.</summary>
	[Register("com/airbnb/lottie/LottieAnimationView")]
	public class LottieAnimationView : Android.Widget.ImageView
	{
		public LottieAnimationView(Context context) : base(context) { }
		public LottieAnimationView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected LottieAnimationView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public string AnimationAssetName { get; private set; }
		public bool IsAnimating { get; private set; }
		public float Progress { get; set; }
		public int RepeatCount { get; set; }

		public void SetAnimation(string assetName)
		{
			AnimationAssetName = assetName;
			Progress = 0;
		}

		/// <summary>
		/// Only the flag changes: Progress never advances and RepeatCount is never used, so the
		/// animation never ends on its own as a Lottie view does.
		/// </summary>
		public void PlayAnimation() => IsAnimating = true;
		public void PauseAnimation() => IsAnimating = false;
		public void CancelAnimation() => IsAnimating = false;
	}
}

namespace Com.Airbnb.Lottie.Value
{
	public class LottieValueCallback : Java.Lang.Object
	{
		public LottieValueCallback() { }
		public LottieValueCallback(Java.Lang.Object staticValue) { Value = staticValue; }
		public Java.Lang.Object Value { get; private set; }
		public void SetValue(Java.Lang.Object value) => Value = value;
	}
}

namespace Xamarin.Android.Net
{
	/// <summary>The platform's HTTP handler: a plain HttpClientHandler here.</summary>
	public class AndroidClientHandler : System.Net.Http.HttpClientHandler
	{
	}

	/// <summary>
	/// Also a plain HttpClientHandler, with none of the Android networking stack behind the
	/// platform's handler.
	/// </summary>
	public class AndroidMessageHandler : System.Net.Http.HttpClientHandler
	{
	}
}

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		public static ISharedPreferences GetDefaultSharedPreferences(Context context) => context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
	}
}
