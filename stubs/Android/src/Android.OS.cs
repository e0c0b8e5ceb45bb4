// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Runtime;
using Java.Lang;

namespace Android.OS
{
	/// <summary>A one-shot vibration: its length in milliseconds and amplitude (1-255, or DefaultAmplitude).</summary>
	public sealed class VibrationEffect : Java.Lang.Object
	{
		public const int DefaultAmplitude = -1;
		private VibrationEffect(long milliseconds, int amplitude) { Milliseconds = milliseconds; Amplitude = amplitude; }
		public long Milliseconds { get; }
		public int Amplitude { get; }
		/// <summary>
		/// No argument is checked in this stub, whereas Android's createOneShot throws
		/// IllegalArgumentException for a non-positive length or for an amplitude outside 1-255
		/// that is not DefaultAmplitude.
		/// </summary>
		public static VibrationEffect CreateOneShot(long milliseconds, int amplitude) => new VibrationEffect(milliseconds, amplitude);
	}

	/// <summary>The device's vibrator: off a device it keeps the vibrations it was asked for, in order.</summary>
	public class Vibrator : Java.Lang.Object
	{
		private readonly List<VibrationEffect> _vibrations = new List<VibrationEffect>();
		/// <summary>
		/// This is a fixed true in this stub, whereas Android returns false on devices without a
		/// vibrator.
		/// </summary>
		public virtual bool HasVibrator => true;
		public IReadOnlyList<VibrationEffect> Vibrations { get { lock (_vibrations) return _vibrations.ToList(); } }
		public virtual void Vibrate(VibrationEffect vibe) { lock (_vibrations) _vibrations.Add(vibe); }
	}

	public enum BuildVersionCodes
	{
		Base = 1, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28, Q = 29, R = 30,
		S = 31, SV2 = 32, Tiramisu = 33, UpsideDownCake = 34, VanillaIceCream = 35
	}

	public static class Build
	{
		public static string Manufacturer { get; set; } = "Stand-in";
		public static string Model { get; set; } = "Stand-in host";
		public static string Brand { get; set; } = "stand-in";
		public static string Device { get; set; } = "host";
		public static string Product { get; set; } = "host";
		public static string Hardware { get; set; } = Environment.ProcessorArchitecture;

		public static class VERSION
		{
			/// <summary>The API level the stand-in plays (the environment's ANDROID_SDK_INT, else 34); the host may change it.</summary>
			public static BuildVersionCodes SdkInt { get; set; } =
				int.TryParse(System.Environment.GetEnvironmentVariable("ANDROID_SDK_INT"), out var level) ? (BuildVersionCodes)level : BuildVersionCodes.UpsideDownCake;
			/// <summary>
			/// Release keeps its own value when SdkInt is changed, whereas on a device the two
			/// always describe the same release.
			/// </summary>
			public static string Release { get; set; } = "14";
		}
	}

	/// <summary>A message queue bound to a thread; the host thread runs it with Loop() or RunPending().</summary>
	public sealed class Looper : Java.Lang.Object
	{
		private static readonly object _sync = new object();
		private static Looper _mainLooper;
		[ThreadStatic] private static Looper _current;

		private readonly List<(long due, long seq, object token, Action action)> _queue = new List<(long, long, object, Action)>();
		private long _seq;
		private bool _quit;

		private Looper(System.Threading.Thread thread) { Thread = thread; }

		/// <summary>The thread the looper runs on (null for the main looper until a thread prepares or runs it).</summary>
		public System.Threading.Thread Thread { get; private set; }

		/// <summary>
		/// The main thread's looper. Until the host calls PrepareMainLooper on its main thread, messages queue up and the
		/// first thread that runs the queue (Loop or RunPending) becomes the main thread.
		/// </summary>
		public static Looper MainLooper
		{
			get
			{
				lock (_sync) return _mainLooper ??= new Looper(null);
			}
		}

		public static void Prepare()
		{
			if (_current != null) throw new RuntimeException("Only one Looper may be created per thread");
			_current = new Looper(System.Threading.Thread.CurrentThread);
		}

		public static void PrepareMainLooper()
		{
			lock (_sync)
			{
				if (_mainLooper != null && _mainLooper.Thread == null)
				{
					if (_current != null && _current != _mainLooper) throw new RuntimeException("This thread already has a Looper");
					_mainLooper.Thread = System.Threading.Thread.CurrentThread;
					_current = _mainLooper;
					return;
				}
				if (_mainLooper != null) throw new RuntimeException("The main Looper has already been prepared.");
				if (_current == null) Prepare();
				_mainLooper = _current;
			}
		}

		private void BindToCurrentThreadIfUnbound()
		{
			lock (_sync)
			{
				if (Thread != null) return;
				Thread = System.Threading.Thread.CurrentThread;
				_current ??= this;
			}
		}

		public static Looper MyLooper() => _current;

		public bool IsCurrentThread => System.Threading.Thread.CurrentThread == Thread;

		internal void Enqueue(Action action, long delayMillis, object token)
		{
			lock (_queue)
			{
				_queue.Add((SystemClock.UptimeMillis() + System.Math.Max(0, delayMillis), _seq++, token, action));
				Monitor.PulseAll(_queue);
			}
		}

		internal void Remove(object token)
		{
			lock (_queue) _queue.RemoveAll(e => Equals(e.token, token));
		}

		internal bool Has(object token)
		{
			lock (_queue) return _queue.Any(e => Equals(e.token, token));
		}

		/// <summary>Runs every message that is due now; returns how many ran.</summary>
		public int RunPending()
		{
			BindToCurrentThreadIfUnbound();
			if (!IsCurrentThread) throw new RuntimeException("Only the looper's thread may run its messages");
			var count = 0;
			while (TryTakeDue(out var action))
			{
				action();
				count++;
			}
			return count;
		}

		/// <summary>Runs messages until Quit is called.</summary>
		public static void Loop()
		{
			var looper = MyLooper();
			if (looper == null && _mainLooper != null && _mainLooper.Thread == null)
			{
				_mainLooper.BindToCurrentThreadIfUnbound();
				looper = _mainLooper;
			}
			if (looper == null) throw new RuntimeException("No Looper; Looper.Prepare() wasn't called on this thread.");
			while (true)
			{
				Action action;
				lock (looper._queue)
				{
					while (true)
					{
						if (looper._quit) return;
						if (looper.TryTakeDueLocked(out action)) break;
						var wait = looper._queue.Count == 0 ? Timeout.Infinite : (int)System.Math.Max(1, looper._queue.Min(e => e.due) - SystemClock.UptimeMillis());
						Monitor.Wait(looper._queue, wait);
					}
				}
				action();
			}
		}

		public void Quit()
		{
			lock (_queue)
			{
				_quit = true;
				Monitor.PulseAll(_queue);
			}
		}

		private bool TryTakeDue(out Action action)
		{
			lock (_queue) return TryTakeDueLocked(out action);
		}

		private bool TryTakeDueLocked(out Action action)
		{
			action = null;
			var now = SystemClock.UptimeMillis();
			var index = -1;
			for (var i = 0; i < _queue.Count; i++)
			{
				var e = _queue[i];
				if (e.due > now) continue;
				if (index < 0 || e.due < _queue[index].due || (e.due == _queue[index].due && e.seq < _queue[index].seq)) index = i;
			}
			if (index < 0) return false;
			action = _queue[index].action;
			_queue.RemoveAt(index);
			return true;
		}
	}

	public static class SystemClock
	{
		private static readonly System.Diagnostics.Stopwatch _uptime = System.Diagnostics.Stopwatch.StartNew();
		public static long UptimeMillis() => _uptime.ElapsedMilliseconds;
		/// <summary>
		/// Both clocks count from the first use of SystemClock and read the same value in this
		/// stub. On Android they count from boot, and ElapsedRealtime also counts deep sleep while
		/// UptimeMillis does not.
		/// </summary>
		public static long ElapsedRealtime() => _uptime.ElapsedMilliseconds;
	}

	/// <summary>Posts actions to a looper's queue.</summary>
	public class Handler : Java.Lang.Object
	{
		public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper) { }
		public Handler(Looper looper) { Looper = looper; }

		public Looper Looper { get; }

		/// <summary>
		/// Posting always returns true in this stub, even after Quit. Android returns false once
		/// the looper is quitting.
		/// </summary>
		public bool Post(Action action) => PostDelayed(action, 0);
		public bool Post(IRunnable runnable) => PostDelayed(runnable, 0);

		public bool PostDelayed(Action action, long delayMillis)
		{
			Looper.Enqueue(action, delayMillis, action);
			return true;
		}

		public bool PostDelayed(IRunnable runnable, long delayMillis)
		{
			Looper.Enqueue(runnable.Run, delayMillis, runnable);
			return true;
		}

		public void RemoveCallbacks(Action action) => Looper.Remove(action);
		public void RemoveCallbacks(IRunnable runnable) => Looper.Remove(runnable);
		public void RemoveCallbacksAndMessages(Java.Lang.Object token)
		{
			// A null token here removes only messages queued with a null token, such as posts from
			// LooperSynchronizationContext. Android instead removes every callback and message of
			// the handler when the token is null.
			if (token == null) Looper.Remove(null);
			else Looper.Remove(token);
		}
	}

	/// <summary>Posts to the main looper.</summary>
	public sealed class LooperSynchronizationContext : SynchronizationContext
	{
		private readonly Looper _looper;
		public LooperSynchronizationContext(Looper looper) { _looper = looper; }

		public override void Post(SendOrPostCallback d, object state) => _looper.Enqueue(() => d(state), 0, null);

		public override void Send(SendOrPostCallback d, object state)
		{
			if (_looper.IsCurrentThread) { d(state); return; }
			using var done = new ManualResetEventSlim();
			System.Exception error = null;
			_looper.Enqueue(() => { try { d(state); } catch (System.Exception e) { error = e; } finally { done.Set(); } }, 0, null);
			done.Wait();
			if (error != null) throw error;
		}

		public override SynchronizationContext CreateCopy() => this;
	}

	public interface IParcelable : IJavaObject
	{
	}

	/// <summary>A key-value store.</summary>
	public class BaseBundle : Java.Lang.Object
	{
		protected readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		public bool IsEmpty => Values.Count == 0;
		public int Size() => Values.Count;
		public bool ContainsKey(string key) => Values.ContainsKey(key);
		public void Remove(string key) => Values.Remove(key);
		public void Clear() => Values.Clear();
		public ICollection<string> KeySet() => Values.Keys.ToList();

		public void PutString(string key, string value) => Values[key] = value;
		public string GetString(string key) => Values.TryGetValue(key, out var v) ? v as string : null;
		public string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public void PutInt(string key, int value) => Values[key] = value;
		public int GetInt(string key) => GetInt(key, 0);
		public int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public void PutLong(string key, long value) => Values[key] = value;
		public long GetLong(string key) => GetLong(key, 0);
		public long GetLong(string key, long defaultValue) => Values.TryGetValue(key, out var v) && v is long l ? l : defaultValue;
		public void PutBoolean(string key, bool value) => Values[key] = value;
		public bool GetBoolean(string key) => GetBoolean(key, false);
		public bool GetBoolean(string key, bool defaultValue) => Values.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;
		public void PutDouble(string key, double value) => Values[key] = value;
		public double GetDouble(string key) => Values.TryGetValue(key, out var v) && v is double d ? d : 0d;

		/// <summary>The value under key, as a Java object.</summary>
		public Java.Lang.Object Get(string key)
		{
			if (!Values.TryGetValue(key, out var v) || v == null) return null;
			return v switch
			{
				Java.Lang.Object o => o,
				string s => new Java.Lang.String(s),
				int i => new Integer(i),
				long l => new Long(l),
				bool b => new Java.Lang.Boolean(b),
				double d => new Java.Lang.Double(d),
				float f => new Float(f),
				_ => new Java.Lang.String(v.ToString())
			};
		}
	}

	public sealed class Bundle : BaseBundle, IParcelable
	{
		public Bundle() { }
		public Bundle(Bundle other)
		{
			if (other == null) return;
			foreach (var pair in other.Values) Values[pair.Key] = pair.Value;
		}

		public void PutBundle(string key, Bundle value) => Values[key] = value;
		public Bundle GetBundle(string key) => Values.TryGetValue(key, out var v) ? v as Bundle : null;
		public void PutParcelable(string key, IParcelable value) => Values[key] = value;
		public void PutAll(Bundle other)
		{
			foreach (var pair in other.Values) Values[pair.Key] = pair.Value;
		}
	}

	public sealed class PersistableBundle : BaseBundle
	{
	}

	public static class Process
	{
		public static int MyPid() => System.Environment.ProcessId;

		/// <summary>Ends this process when asked for its own id.</summary>
		public static void KillProcess(int pid)
		{
			if (pid == MyPid()) System.Environment.Exit(0);
			else System.Diagnostics.Process.GetProcessById(pid).Kill();
		}
	}

	public static class Environment
	{
		public static string DirectoryDownloads = "Download";
		public static string DirectoryDocuments = "Documents";
		public static string DirectoryPictures = "Pictures";
		internal static string ProcessorArchitecture => System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString();

		/// <summary>The stand-in's external storage: a folder under the user's profile (or ANDROID_EXTERNAL_STORAGE).</summary>
		public static Java.IO.File ExternalStorageDirectory =>
			new Java.IO.File(System.Environment.GetEnvironmentVariable("ANDROID_EXTERNAL_STORAGE")
				?? System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), "android-storage"));

		public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(ExternalStorageDirectory, type);
	}

	/// <summary>Thread and VM policies: kept as set; the host reports violations through ReportViolation.</summary>
	public static class StrictMode
	{
		public static ThreadPolicy CurrentThreadPolicy { get; private set; } = new ThreadPolicy.Builder().PermitAll().Build();
		public static VmPolicy CurrentVmPolicy { get; private set; } = new VmPolicy.Builder().Build();

		public static void SetThreadPolicy(ThreadPolicy policy) => CurrentThreadPolicy = policy;
		public static void SetVmPolicy(VmPolicy policy) => CurrentVmPolicy = policy;

		/// <summary>Hands a violation to the listeners of the current policies, through their executors.</summary>
		public static void ReportViolation(Strictmode.Violation violation, bool threadViolation)
		{
			if (threadViolation)
			{
				var p = CurrentThreadPolicy;
				if (p.Listener != null) Run(p.Executor, () => p.Listener.OnThreadViolation(violation));
			}
			else
			{
				var p = CurrentVmPolicy;
				if (p.Listener != null) Run(p.Executor, () => p.Listener.OnVmViolation(violation));
			}
		}

		private static void Run(Java.Util.Concurrent.IExecutor executor, Action action)
		{
			if (executor == null) action();
			else executor.Execute(new Runnable(action));
		}

		public interface IOnThreadViolationListener : IJavaObject
		{
			void OnThreadViolation(Strictmode.Violation v);
		}

		public interface IOnVmViolationListener : IJavaObject
		{
			void OnVmViolation(Strictmode.Violation v);
		}

		public sealed class ThreadPolicy : Java.Lang.Object
		{
			public ISet<string> Detections { get; } = new HashSet<string>();
			public ISet<string> Penalties { get; } = new HashSet<string>();
			public Java.Util.Concurrent.IExecutor Executor { get; private set; }
			public IOnThreadViolationListener Listener { get; private set; }

			public sealed class Builder : Java.Lang.Object
			{
				private readonly ThreadPolicy _policy = new ThreadPolicy();
				public Builder DetectAll() { _policy.Detections.Add("all"); return this; }
				public Builder PermitAll() { _policy.Detections.Clear(); return this; }
				public Builder PermitDiskReads() { _policy.Detections.Remove("diskReads"); _policy.Penalties.Add("permitDiskReads"); return this; }
				public Builder PermitDiskWrites() { _policy.Penalties.Add("permitDiskWrites"); return this; }
				public Builder PenaltyLog() { _policy.Penalties.Add("log"); return this; }
				public Builder PenaltyFlashScreen() { _policy.Penalties.Add("flashScreen"); return this; }
				public Builder PenaltyListener(Java.Util.Concurrent.IExecutor executor, IOnThreadViolationListener listener)
				{
					_policy.Executor = executor;
					_policy.Listener = listener;
					return this;
				}
				public ThreadPolicy Build() => _policy;
			}
		}

		public sealed class VmPolicy : Java.Lang.Object
		{
			public IDictionary<Java.Lang.Class, int> ClassInstanceLimits { get; } = new Dictionary<Java.Lang.Class, int>();
			public ISet<string> Penalties { get; } = new HashSet<string>();
			public Java.Util.Concurrent.IExecutor Executor { get; private set; }
			public IOnVmViolationListener Listener { get; private set; }

			public sealed class Builder : Java.Lang.Object
			{
				private readonly VmPolicy _policy = new VmPolicy();
				public Builder SetClassInstanceLimit(Java.Lang.Class klass, int instanceLimit) { _policy.ClassInstanceLimits[klass] = instanceLimit; return this; }
				public Builder DetectAll() { _policy.Penalties.Add("detectAll"); return this; }
				public Builder PenaltyLog() { _policy.Penalties.Add("log"); return this; }
				public Builder PenaltyListener(Java.Util.Concurrent.IExecutor executor, IOnVmViolationListener listener)
				{
					_policy.Executor = executor;
					_policy.Listener = listener;
					return this;
				}
				public VmPolicy Build() => _policy;
			}
		}
	}
}

namespace Android.OS.Strictmode
{
	public class Violation : Throwable
	{
		public Violation() { }
		public Violation(string message) : base(message) { }
	}
}
