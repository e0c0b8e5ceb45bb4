// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Content
{
	public enum FileCreationMode { Private = 0, Append = 32768 }

	[Flags]
	public enum ActivityFlags
	{
		GrantReadUriPermission = 0x1, GrantWriteUriPermission = 0x2, NoHistory = 0x40000000, SingleTop = 0x20000000,
		NewTask = 0x10000000, MultipleTask = 0x08000000, ClearTop = 0x04000000, LaunchAdjacent = 0x00001000,
		ClearTask = 0x00008000, ReorderToFront = 0x00020000
	}

	public class IntentEventArgs : EventArgs
	{
		public IntentEventArgs(Context context, Intent intent, int requestCode)
		{
			Context = context;
			Intent = intent;
			RequestCode = requestCode;
		}
		public Context Context { get; }
		public Intent Intent { get; }
		public int RequestCode { get; }
	}

	/// <summary>
	/// The app's view of the system. Services, files and receivers are kept per process; activities that the app starts
	/// are handed to the host through ActivityStartRequested.
	/// </summary>
	public abstract class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";
		public const string ConnectivityService = "connectivity";
		public const string ClipboardService = "clipboard";
		public const string NotificationService = "notification";
		public const string LayoutInflaterService = "layout_inflater";
		public const string WindowService = "window";
		public const string AccountService = "account";
		public const string DownloadService = "download";
		public const string VibratorService = "vibrator";
		public const string PowerService = "power";
		public const string ActivityService = "activity";

		private static readonly Dictionary<string, Func<Context, Java.Lang.Object>> _serviceFactories = new Dictionary<string, Func<Context, Java.Lang.Object>>();
		private static readonly Dictionary<string, Java.Lang.Object> _services = new Dictionary<string, Java.Lang.Object>();
		private static readonly List<(BroadcastReceiver receiver, IntentFilter filter)> _receivers = new List<(BroadcastReceiver, IntentFilter)>();
		private static readonly HashSet<string> _grantedPermissions = new HashSet<string>();

		protected Context() { }
		protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>Raised when the app starts an activity or asks for a result; the host decides what runs.</summary>
		public static event EventHandler<IntentEventArgs> ActivityStartRequested;

		/// <summary>Lets a system service be made on first request (the platform's own services register here).</summary>
		public static void RegisterSystemService(string name, Func<Context, Java.Lang.Object> factory)
		{
			lock (_serviceFactories) _serviceFactories[name] = factory;
		}

		/// <summary>Permissions the host has granted (CheckSelfPermission reports them).</summary>
		public static void GrantPermission(string permission)
		{
			lock (_grantedPermissions) _grantedPermissions.Add(permission);
		}

		public abstract Context ApplicationContext { get; }
		public virtual Resources Resources => Resources.Application;
		public virtual Resources.Theme Theme => Resources.ApplicationTheme;
		public virtual string PackageName => AppIdentity.PackageNameValue;
		public virtual PackageManager PackageManager => PackageManager.Instance;
		public virtual ContentResolver ContentResolver => ContentResolver.Instance;
		public virtual Java.IO.File FilesDir => Directory("files");
		public virtual Java.IO.File CacheDir => Directory("cache");
		public virtual Java.IO.File GetExternalFilesDir(string type) => type == null ? Directory("external") : new Java.IO.File(Directory("external"), type);
		public virtual Java.IO.File ExternalCacheDir => Directory("external-cache");
		public virtual ApplicationInfo ApplicationInfo => ApplicationInfo.Instance;

		private Java.IO.File Directory(string name)
		{
			var root = System.Environment.GetEnvironmentVariable("ANDROID_DATA_DIR")
				?? System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "android-data", PackageName);
			var path = System.IO.Path.Combine(root, name);
			System.IO.Directory.CreateDirectory(path);
			return new Java.IO.File(path);
		}

		public string GetString(int resId) => Resources.GetString(resId);
		public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
		public Java.Lang.ICharSequence GetText(int resId) => new Java.Lang.String(Resources.GetString(resId));
		public Graphics.Color GetColor(int id) => Resources.GetColor(id, Theme);
		public Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id, Theme);
		public ColorStateList GetColorStateList(int id) => ColorStateList.ValueOf(GetColor(id));

		public virtual Java.Lang.Object GetSystemService(string name)
		{
			lock (_serviceFactories)
			{
				if (_services.TryGetValue(name, out var service)) return service;
				if (!_serviceFactories.TryGetValue(name, out var factory))
					SystemServiceRegistrations.EnsureRegistered();
				if (!_serviceFactories.TryGetValue(name, out factory)) return null;
				service = factory(ApplicationContext ?? this);
				if (name != LayoutInflaterService) _services[name] = service;
				return service;
			}
		}

		public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
			=> SharedPreferences.Open(System.IO.Path.Combine(FilesDir.Path, "..", "shared_prefs", (name ?? PackageName + "_preferences") + ".xml"));

		public TypedArray ObtainStyledAttributes(int[] attrs) => Theme.ObtainStyledAttributes(attrs);
		public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => Theme.ObtainStyledAttributes(set, attrs, 0, 0);
		public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => Theme.ObtainStyledAttributes(set, attrs, defStyleAttr, defStyleRes);
		public TypedArray ObtainStyledAttributes(int resid, int[] attrs) => Theme.ObtainStyledAttributes(resid, attrs);

		/// <summary>
		/// Never throws here. The host receives the event and the picker may answer. Android throws
		/// ActivityNotFoundException when no activity can handle the intent.
		/// </summary>
		public virtual void StartActivity(Intent intent) => RequestActivity(intent, -1);

		protected void RequestActivity(Intent intent, int requestCode)
		{
			ActivityStartRequested?.Invoke(this, new IntentEventArgs(this, intent, requestCode));
			DocumentsPicker.Answer(this, intent, requestCode);
		}

		public virtual void SendBroadcast(Intent intent)
		{
			List<BroadcastReceiver> targets;
			lock (_receivers) targets = _receivers.Where(r => r.filter.Matches(intent)).Select(r => r.receiver).ToList();
			foreach (var receiver in targets)
			{
				var context = this;
				new Handler(Looper.MainLooper).Post(() => receiver.OnReceive(context, intent));
			}
		}

		public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			lock (_receivers) _receivers.Add((receiver, filter));
			// Always null here. Android returns the latest sticky broadcast that matches the
			// filter, when there is one.
			return null;
		}

		public virtual void UnregisterReceiver(BroadcastReceiver receiver)
		{
			lock (_receivers) _receivers.RemoveAll(r => r.receiver == receiver);
		}

		public virtual Permission CheckSelfPermission(string permission)
		{
			// Only permissions the host passed to GrantPermission count as granted here. Android
			// grants normal permissions declared in the manifest at install, without any request.
			lock (_grantedPermissions) return _grantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;
		}
	}

	public class ContextWrapper : Context
	{
		public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
		protected ContextWrapper() { }
		protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Context BaseContext { get; private set; }

		protected virtual void AttachBaseContext(Context @base) => BaseContext = @base;

		public override Context ApplicationContext => BaseContext?.ApplicationContext ?? Android.App.Application.Context;
		public override Resources Resources => BaseContext?.Resources ?? base.Resources;
		public override Resources.Theme Theme => BaseContext?.Theme ?? base.Theme;
	}

	/// <summary>Receives broadcasts sent with Context.SendBroadcast that match its filter.</summary>
	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		protected BroadcastReceiver() { }
		protected BroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public abstract void OnReceive(Context context, Intent intent);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
		public bool Enabled { get; set; } = true;
		public bool Exported { get; set; }
		public string Name { get; set; }
		public string Permission { get; set; }
		public string Label { get; set; }
	}

	public class IntentFilter : Java.Lang.Object
	{
		private readonly List<string> _actions = new List<string>();
		private readonly List<string> _categories = new List<string>();

		public IntentFilter() { }
		public IntentFilter(string action) { AddAction(action); }

		public void AddAction(string action) => _actions.Add(action);
		public void AddCategory(string category) => _categories.Add(category);
		public bool HasAction(string action) => _actions.Contains(action);

		/// <summary>
		/// Only the action is compared. Categories added with AddCategory and the intent's data and
		/// type are ignored, unlike Android's IntentFilter, which also tests categories and data.
		/// </summary>
		public bool Matches(Intent intent) => intent.Action != null && _actions.Contains(intent.Action);
	}

	/// <summary>A request: action, data, type, flags, extras and the target (a package or a component type).</summary>
	public class Intent : Java.Lang.Object, IParcelable
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
		public const string ActionSendto = "android.intent.action.SENDTO";
		public const string ActionGetContent = "android.intent.action.GET_CONTENT";
		public const string ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT";
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionDial = "android.intent.action.DIAL";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
		public const string CategoryOpenable = "android.intent.category.OPENABLE";
		public const string CategoryLauncher = "android.intent.category.LAUNCHER";
		public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
		public const string CategoryDefault = "android.intent.category.DEFAULT";
		public const string ExtraStream = "android.intent.extra.STREAM";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraTitle = "android.intent.extra.TITLE";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE";
		public const string ExtraMimeTypes = "android.intent.extra.MIME_TYPES";

		private readonly List<string> _categories = new List<string>();

		public Intent() { }
		public Intent(string action) { Action = action; }
		public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
		public Intent(Context packageContext, Type type) { Component = type; }
		public Intent(Intent other)
		{
			Action = other.Action; Data = other.Data; Type = other.Type; Flags = other.Flags; Package = other.Package; Component = other.Component;
			Extras = other.Extras == null ? null : new Bundle(other.Extras);
			_categories.AddRange(other._categories);
		}

		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string Type { get; set; }
		public ActivityFlags Flags { get; set; }
		public string Package { get; set; }
		public Type Component { get; set; }
		public Bundle Extras { get; private set; }
		public ClipData ClipData { get; set; }
		public ICollection<string> Categories => _categories;
		public string DataString => Data?.ToString();

		private Bundle EnsureExtras() => Extras ??= new Bundle();

		public Intent SetAction(string action) { Action = action; return this; }
		public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
		public Intent SetType(string type) { Type = type; Data = null; return this; }
		public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
		public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
		public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
		public Intent SetPackage(string packageName) { Package = packageName; return this; }
		public Intent AddCategory(string category) { _categories.Add(category); return this; }

		public Intent PutExtra(string name, string value) { EnsureExtras().PutString(name, value); return this; }
		public Intent PutExtra(string name, int value) { EnsureExtras().PutInt(name, value); return this; }
		public Intent PutExtra(string name, long value) { EnsureExtras().PutLong(name, value); return this; }
		public Intent PutExtra(string name, bool value) { EnsureExtras().PutBoolean(name, value); return this; }
		public Intent PutExtra(string name, IParcelable value) { EnsureExtras().PutParcelable(name, value); return this; }
		public Intent PutExtra(string name, string[] value) { EnsureExtras().PutParcelable(name, new StringArray(value)); return this; }
		public Intent PutExtras(Bundle extras) { EnsureExtras().PutAll(extras); return this; }

		public string GetStringExtra(string name) => Extras?.GetString(name);
		public int GetIntExtra(string name, int defaultValue) => Extras == null ? defaultValue : Extras.GetInt(name, defaultValue);
		public long GetLongExtra(string name, long defaultValue) => Extras == null ? defaultValue : Extras.GetLong(name, defaultValue);
		public bool GetBooleanExtra(string name, bool defaultValue) => Extras == null ? defaultValue : Extras.GetBoolean(name, defaultValue);
		public bool HasExtra(string name) => Extras?.ContainsKey(name) == true;

		public static Intent CreateChooser(Intent target, string title)
		{
			var chooser = new Intent(ActionChooser);
			chooser.PutExtra(ExtraIntent, target);
			chooser.PutExtra(ExtraTitle, title);
			return chooser;
		}

		private sealed class StringArray : Java.Lang.Object, IParcelable
		{
			public StringArray(string[] values) { Values = values; }
			public string[] Values { get; }
		}
	}

	public class ClipData : Java.Lang.Object
	{
		private readonly List<string> _items = new List<string>();
		private ClipData(string label, string text) { Label = label; _items.Add(text); }
		public string Label { get; }
		public int ItemCount => _items.Count;
		public string GetItemText(int index) => _items[index];
		public static ClipData NewPlainText(string label, string text) => new ClipData(label, text);
	}

	public class ClipboardManager : Java.Lang.Object
	{
		public ClipData PrimaryClip { get; set; }
		public bool HasPrimaryClip => PrimaryClip != null;
	}

	public interface IDialogInterface : IJavaObject
	{
		void Cancel();
		void Dismiss();
	}

	public interface IDialogInterfaceOnClickListener : IJavaObject
	{
		void OnClick(IDialogInterface dialog, int which);
	}

	public interface IDialogInterfaceOnDismissListener : IJavaObject
	{
		void OnDismiss(IDialogInterface dialog);
	}

	public interface IDialogInterfaceOnCancelListener : IJavaObject
	{
		void OnCancel(IDialogInterface dialog);
	}

	public interface IDialogInterfaceOnShowListener : IJavaObject
	{
		void OnShow(IDialogInterface dialog);
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }
		public int Which { get; }
	}

	/// <summary>Key-value settings stored as an XML file.</summary>
	public interface ISharedPreferences : IJavaObject
	{
		IDictionary<string, object> All { get; }
		bool Contains(string key);
		string GetString(string key, string defValue);
		bool GetBoolean(string key, bool defValue);
		int GetInt(string key, int defValue);
		long GetLong(string key, long defValue);
		float GetFloat(string key, float defValue);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor : IJavaObject
	{
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor PutLong(string key, long value);
		ISharedPreferencesEditor PutFloat(string key, float value);
		ISharedPreferencesEditor Remove(string key);
		ISharedPreferencesEditor Clear();
		bool Commit();
		void Apply();
	}

	internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		private static readonly Dictionary<string, SharedPreferences> _open = new Dictionary<string, SharedPreferences>();
		private readonly string _path;
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		private SharedPreferences(string path)
		{
			_path = System.IO.Path.GetFullPath(path);
			if (!File.Exists(_path)) return;
			foreach (var e in XDocument.Load(_path).Root.Elements())
			{
				var name = (string)e.Attribute("name");
				var value = (string)e.Attribute("value") ?? e.Value;
				_values[name] = e.Name.LocalName switch
				{
					"boolean" => bool.Parse(value),
					"int" => int.Parse(value, System.Globalization.CultureInfo.InvariantCulture),
					"long" => long.Parse(value, System.Globalization.CultureInfo.InvariantCulture),
					"float" => float.Parse(value, System.Globalization.CultureInfo.InvariantCulture),
					_ => value
				};
			}
		}

		public static SharedPreferences Open(string path)
		{
			lock (_open)
			{
				var full = System.IO.Path.GetFullPath(path);
				if (!_open.TryGetValue(full, out var prefs)) _open[full] = prefs = new SharedPreferences(full);
				return prefs;
			}
		}

		public IDictionary<string, object> All { get { lock (_values) return new Dictionary<string, object>(_values); } }
		public bool Contains(string key) { lock (_values) return _values.ContainsKey(key); }
		/// <summary>
		/// A value stored under another type gives the default here, in this and the other typed
		/// getters, whereas Android throws ClassCastException.
		/// </summary>
		public string GetString(string key, string defValue) { lock (_values) return _values.TryGetValue(key, out var v) && v is string s ? s : defValue; }
		public bool GetBoolean(string key, bool defValue) { lock (_values) return _values.TryGetValue(key, out var v) && v is bool b ? b : defValue; }
		public int GetInt(string key, int defValue) { lock (_values) return _values.TryGetValue(key, out var v) && v is int i ? i : defValue; }
		public long GetLong(string key, long defValue) { lock (_values) return _values.TryGetValue(key, out var v) && v is long l ? l : defValue; }
		public float GetFloat(string key, float defValue) { lock (_values) return _values.TryGetValue(key, out var v) && v is float f ? f : defValue; }
		public ISharedPreferencesEditor Edit() => new Editor(this);

		private void Save()
		{
			var root = new XElement("map");
			lock (_values)
			{
				foreach (var pair in _values)
				{
					var kind = pair.Value switch { bool => "boolean", int => "int", long => "long", float => "float", _ => "string" };
					var e = new XElement(kind, new XAttribute("name", pair.Key));
					var text = Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture);
					if (kind == "string") e.Value = text; else e.Add(new XAttribute("value", text));
					root.Add(e);
				}
			}
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(_path));
			new XDocument(root).Save(_path);
		}

		private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			private readonly SharedPreferences _owner;
			private readonly List<Action<Dictionary<string, object>>> _changes = new List<Action<Dictionary<string, object>>>();

			public Editor(SharedPreferences owner) { _owner = owner; }

			private ISharedPreferencesEditor Change(Action<Dictionary<string, object>> change) { _changes.Add(change); return this; }
			public ISharedPreferencesEditor PutString(string key, string value) => Change(d => { if (value == null) d.Remove(key); else d[key] = value; });
			public ISharedPreferencesEditor PutBoolean(string key, bool value) => Change(d => d[key] = value);
			public ISharedPreferencesEditor PutInt(string key, int value) => Change(d => d[key] = value);
			public ISharedPreferencesEditor PutLong(string key, long value) => Change(d => d[key] = value);
			public ISharedPreferencesEditor PutFloat(string key, float value) => Change(d => d[key] = value);
			public ISharedPreferencesEditor Remove(string key) => Change(d => d.Remove(key));
			public ISharedPreferencesEditor Clear() { _changes.Insert(0, d => d.Clear()); return this; }

			public bool Commit()
			{
				lock (_owner._values)
				{
					foreach (var change in _changes) change(_owner._values);
					_changes.Clear();
				}
				// The write happens before Commit returns. A failed write throws out of Save
				// rather than making Commit return false as on Android, so the result here is
				// always true.
				_owner.Save();
				return true;
			}

			/// <summary>
			/// Apply writes the file before returning, exactly as Commit does. Android updates
			/// memory at once and writes to disk in the background.
			/// </summary>
			public void Apply() => Commit();
		}
	}

	public class ContentValues : Java.Lang.Object
	{
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		public void Put(string key, string value) => _values[key] = value;
		public void Put(string key, int value) => _values[key] = value;
		public void Put(string key, long value) => _values[key] = value;
		public void Put(string key, bool value) => _values[key] = value;
		public string GetAsString(string key) => _values.TryGetValue(key, out var v) ? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) : null;
		public bool ContainsKey(string key) => _values.ContainsKey(key);
		public ICollection<string> KeySet() => _values.Keys;
	}

	/// <summary>
	/// Content in the stand-in: file:// URIs are files; content:// URIs are rows that Insert made (or the host added with
	/// AddContent), each with its columns and its bytes in a file under the cache folder.
	/// </summary>
	public class ContentResolver : Java.Lang.Object
	{
		internal static ContentResolver Instance { get; } = new ContentResolver();

		private readonly Dictionary<string, (Dictionary<string, string> columns, string file)> _rows = new Dictionary<string, (Dictionary<string, string>, string)>();
		private int _nextId = 1;

		/// <summary>Adds content (for example a file another app shares); returns its URI.</summary>
		public Android.Net.Uri AddContent(string authorityPath, string displayName, string mimeType, byte[] bytes)
		{
			var values = new ContentValues();
			values.Put("_display_name", displayName);
			values.Put("mime_type", mimeType);
			var uri = Insert(Android.Net.Uri.Parse("content://" + authorityPath), values);
			using var stream = OpenOutputStream(uri);
			stream.Write(bytes, 0, bytes.Length);
			return uri;
		}

		public Android.Net.Uri Insert(Android.Net.Uri url, ContentValues values)
		{
			lock (_rows)
			{
				var uri = Android.Net.Uri.Parse(url.ToString().TrimEnd('/') + "/" + _nextId++);
				var columns = values.KeySet().ToDictionary(k => k, values.GetAsString);
				var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "android-content", AppIdentity.PackageNameValue);
				System.IO.Directory.CreateDirectory(dir);
				_rows[uri.ToString()] = (columns, System.IO.Path.Combine(dir, Guid.NewGuid().ToString("N")));
				File.WriteAllBytes(_rows[uri.ToString()].file, Array.Empty<byte>());
				return uri;
			}
		}

		public Stream OpenOutputStream(Android.Net.Uri uri)
		{
			if (uri.Scheme == "file") return File.Create(uri.Path);
			lock (_rows) return _rows.TryGetValue(uri.ToString(), out var row) ? File.Create(row.file) : throw new Java.IO.FileNotFoundException(uri.ToString());
		}

		public Stream OpenInputStream(Android.Net.Uri uri)
		{
			if (uri.Scheme == "file") return File.OpenRead(uri.Path);
			lock (_rows) return _rows.TryGetValue(uri.ToString(), out var row) ? File.OpenRead(row.file) : throw new Java.IO.FileNotFoundException(uri.ToString());
		}

		public string GetType(Android.Net.Uri uri)
		{
			lock (_rows) return _rows.TryGetValue(uri.ToString(), out var row) && row.columns.TryGetValue("mime_type", out var mime) ? mime : null;
		}

		/// <summary>
		/// The selection, its arguments and the sort order are dropped here. On Android they are
		/// passed to the content provider.
		/// </summary>
		public Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
			=> Query(uri, projection, null, null);

		public Database.ICursor Query(Android.Net.Uri uri, string[] projection, Bundle queryArgs, CancellationSignal cancellationSignal)
		{
			Dictionary<string, string> columns;
			if (uri.Scheme == "file")
			{
				if (!File.Exists(uri.Path)) return new Database.ListCursor(projection ?? new[] { "_display_name" }, new List<string[]>());
				columns = new Dictionary<string, string> { ["_display_name"] = System.IO.Path.GetFileName(uri.Path), ["_size"] = new FileInfo(uri.Path).Length.ToString() };
			}
			else
			{
				lock (_rows)
				{
					if (!_rows.TryGetValue(uri.ToString(), out var row)) return new Database.ListCursor(projection ?? new[] { "_display_name" }, new List<string[]>());
					columns = new Dictionary<string, string>(row.columns) { ["_size"] = new FileInfo(row.file).Length.ToString() };
				}
			}
			var names = projection ?? columns.Keys.ToArray();
			return new Database.ListCursor(names, new List<string[]> { names.Select(n => columns.TryGetValue(n, out var v) ? v : null).ToArray() });
		}
	}

	/// <summary>
	/// The system's document picker, which answers GET_CONTENT (also through the chooser) started for a result: the user
	/// "picks" the files that the setting ANDROID_PICKED_FILES names (paths separated by the path separator), one a
	/// pick and in turn; each comes back as content with its name and type. Without the setting the pick is cancelled.
	/// </summary>
	internal static class DocumentsPicker
	{
		private static int _picks;

		public static void Answer(Context context, Intent intent, int requestCode)
		{
			var target = intent?.Action == Intent.ActionChooser ? intent.Extras?.Get(Intent.ExtraIntent) as Intent : intent;
			if (target?.Action != Intent.ActionGetContent || requestCode < 0 || context is not Android.App.Activity activity) return;
			var files = (System.Environment.GetEnvironmentVariable("ANDROID_PICKED_FILES") ?? "").Split(System.IO.Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries);
			Intent result = null;
			if (files.Length > 0)
			{
				var path = files[_picks++ % files.Length];
				var type = Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(System.IO.Path.GetExtension(path).TrimStart('.')) ?? "application/octet-stream";
				result = new Intent().SetData(ContentResolver.Instance.AddContent("com.android.providers.downloads.documents/document", System.IO.Path.GetFileName(path), type, File.ReadAllBytes(path)));
			}
			new Handler(Looper.MainLooper).Post(() => activity.DispatchActivityResult(requestCode, result == null ? Android.App.Result.Canceled : Android.App.Result.Ok, result));
		}
	}

	public class CancellationSignal : Java.Lang.Object
	{
	}

	internal static class SystemServiceRegistrations
	{
		private static bool _done;

		public static void EnsureRegistered()
		{
			if (_done) return;
			_done = true;
			Context.RegisterSystemService(Context.InputMethodService, c => new Android.Views.InputMethods.InputMethodManager());
			Context.RegisterSystemService(Context.ConnectivityService, c => new Android.Net.ConnectivityManager());
			Context.RegisterSystemService(Context.ClipboardService, c => new ClipboardManager());
			Context.RegisterSystemService(Context.NotificationService, c => new Android.App.NotificationManager());
			Context.RegisterSystemService(Context.LayoutInflaterService, c => new Android.Views.LayoutInflater(c));
			Context.RegisterSystemService(Context.AccountService, c => new Android.Accounts.AccountManager());
			Context.RegisterSystemService(Context.VibratorService, c => new Android.OS.Vibrator());
		}
	}
}

namespace Android.Content.PM
{
	public enum Permission { Denied = -1, Granted = 0 }

	public enum ScreenOrientation
	{
		Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, SensorLandscape = 6,
		SensorPortrait = 7, ReverseLandscape = 8, ReversePortrait = 9, FullSensor = 10, UserLandscape = 11, UserPortrait = 12,
		FullUser = 13, Locked = 14
	}

	[Flags]
	public enum ConfigChanges
	{
		Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64, Orientation = 128,
		ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048, Density = 4096, LayoutDirection = 8192,
		FontScale = 1073741824
	}

	public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

	public class ApplicationInfo : Java.Lang.Object
	{
		internal static ApplicationInfo Instance { get; } = new ApplicationInfo();
		public string PackageName => AppIdentity.PackageNameValue;
		public string DataDir => Android.App.Application.Context?.FilesDir.ParentFile?.Path;
	}

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName { get; set; }
		public string VersionName { get; set; }
		public long LongVersionCode { get; set; }
		public int VersionCode => (int)LongVersionCode;
	}

	/// <summary>The packages on the stand-in device: the app itself, and those the host installs.</summary>
	public class PackageManager : Java.Lang.Object
	{
		internal static PackageManager Instance { get; } = new PackageManager();

		private readonly Dictionary<string, PackageInfo> _packages = new Dictionary<string, PackageInfo>();

		public void Install(PackageInfo info)
		{
			lock (_packages) _packages[info.PackageName] = info;
		}

		/// <summary>
		/// The flags are ignored here. On Android they decide which extra fields of the PackageInfo
		/// are filled in.
		/// </summary>
		public PackageInfo GetPackageInfo(string packageName, int flags)
		{
			lock (_packages)
			{
				if (packageName == AppIdentity.PackageNameValue && !_packages.ContainsKey(packageName))
					_packages[packageName] = new PackageInfo { PackageName = packageName, VersionName = AppIdentity.VersionNameValue, LongVersionCode = AppIdentity.VersionCodeValue };
				return _packages.TryGetValue(packageName, out var info) ? info : throw new NameNotFoundException(packageName);
			}
		}

		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => GetPackageInfo(packageName, (int)flags);

		/// <summary>
		/// Always false here. Android reports the features the device actually has.
		/// </summary>
		public bool HasSystemFeature(string name) => false;

		/// <summary>The launch intent of an installed package (MAIN, LAUNCHER, aimed at that package); null when the package is not installed.</summary>
		public Intent GetLaunchIntentForPackage(string packageName)
		{
			lock (_packages)
			{
				if (packageName != AppIdentity.PackageNameValue && !_packages.ContainsKey(packageName))
					return null;
			}
			// The intent names only the package. Android's launch intent also names the launcher
			// activity as its component and sets the NewTask flag.
			return new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher).SetPackage(packageName);
		}

		/// <summary>The device's browser views web addresses (a store page too, where no store app is installed).</summary>
		private readonly List<(string packageName, string action, string scheme)> _activities = new List<(string, string, string)>
		{
			("com.android.browser", Intent.ActionView, "http"), ("com.android.browser", Intent.ActionView, "https"),
		};

		/// <summary>The host installs an activity of another app that handles an action (and, when given, a data scheme).</summary>
		public void RegisterActivity(string packageName, string action, string scheme = null)
		{
			lock (_activities) _activities.Add((packageName, action, scheme));
		}

		/// <summary>
		/// The flags are ignored, and only the action and the data scheme are compared. Android's
		/// resolution also checks categories and the MIME type.
		/// </summary>
		public IList<ResolveInfo> QueryIntentActivities(Intent intent, int flags)
		{
			var scheme = intent?.Data?.Scheme;
			lock (_activities)
				return _activities
					.Where(a => a.action == intent?.Action && (a.scheme == null || string.Equals(a.scheme, scheme, StringComparison.OrdinalIgnoreCase)))
					.Select(a => new ResolveInfo(a.packageName))
					.ToList();
		}

		public class NameNotFoundException : Java.Lang.Exception
		{
			public NameNotFoundException(string message) : base(message) { }
		}
	}

	/// <summary>An activity that can handle an intent.</summary>
	public class ResolveInfo : Java.Lang.Object
	{
		public ResolveInfo(string packageName) { ResolvePackageName = packageName; }
		public string ResolvePackageName { get; }
	}

	[Flags]
	public enum PackageInfoFlags { Activities = 1, MetaData = 128 }
}

namespace Android.Content
{
	/// <summary>The application's identity, read from the environment the host gives (ANDROID_PACKAGE, ANDROID_VERSION_NAME, ANDROID_VERSION_CODE).</summary>
	internal static class AppIdentity
	{
		public static string PackageNameValue => System.Environment.GetEnvironmentVariable("ANDROID_PACKAGE") ?? "com.mirinex.mobile";
		public static string VersionNameValue => System.Environment.GetEnvironmentVariable("ANDROID_VERSION_NAME")
			?? System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version?.ToString(3) ?? "1.0.0";
		public static long VersionCodeValue => long.TryParse(System.Environment.GetEnvironmentVariable("ANDROID_VERSION_CODE"), out var code) ? code : 1;
	}
}

namespace Android.Database
{
	public interface ICursor : IJavaObject
	{
		int Count { get; }
		int GetColumnIndex(string columnName);
		int GetColumnIndexOrThrow(string columnName);
		bool MoveToFirst();
		bool MoveToNext();
		string GetString(int columnIndex);
		long GetLong(int columnIndex);
		int GetInt(int columnIndex);
		bool IsNull(int columnIndex);
		void Close();
	}

	internal sealed class ListCursor : Java.Lang.Object, ICursor
	{
		private readonly string[] _columns;
		private readonly List<string[]> _rows;
		private int _position = -1;

		public ListCursor(string[] columns, List<string[]> rows) { _columns = columns; _rows = rows; }

		public int Count => _rows.Count;
		public int GetColumnIndex(string columnName) => Array.IndexOf(_columns, columnName);
		public int GetColumnIndexOrThrow(string columnName) => GetColumnIndex(columnName) is var i && i >= 0 ? i : throw new ArgumentException("column '" + columnName + "' does not exist");
		public bool MoveToFirst() { _position = 0; return _rows.Count > 0; }
		public bool MoveToNext() { _position++; return _position < _rows.Count; }
		public string GetString(int columnIndex) => _rows[_position][columnIndex];
		public long GetLong(int columnIndex) => long.TryParse(GetString(columnIndex), out var l) ? l : 0;
		public int GetInt(int columnIndex) => (int)GetLong(columnIndex);
		public bool IsNull(int columnIndex) => GetString(columnIndex) == null;
		public void Close() => Dispose();
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public static class Secure
		{
			public const string AndroidId = "android_id";

			/// <summary>The device's id: made once and kept in the app's data folder.</summary>
			public static string GetString(Android.Content.ContentResolver resolver, string name)
			{
				// Only the device id is known here, and the resolver argument is not used.
				// Android's Settings.Secure returns values for many other setting names.
				if (name != AndroidId) return null;
				var context = Android.App.Application.Context;
				if (context == null) return null;
				var prefs = context.GetSharedPreferences("android_secure_settings", Android.Content.FileCreationMode.Private);
				var id = prefs.GetString(AndroidId, null);
				if (id == null)
				{
					id = Guid.NewGuid().ToString("N").Substring(0, 16);
					prefs.Edit().PutString(AndroidId, id).Commit();
				}
				return id;
			}
		}

		public static class System
		{
			public static Android.Net.Uri DefaultNotificationUri { get; } = Android.Net.Uri.Parse("content://settings/system/notification_sound");
		}
	}

	public static class MediaStore
	{
		public interface IMediaColumns
		{
			public const string DisplayName = "_display_name";
			public const string MimeType = "mime_type";
			public const string Size = "_size";
			public const string RelativePath = "relative_path";
		}

		public static class Downloads
		{
			public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/downloads");
		}
	}
}
