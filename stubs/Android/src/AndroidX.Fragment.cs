// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Lifecycle;

namespace AndroidX.Lifecycle
{
	public interface ILifecycleOwner : IJavaObject
	{
		Lifecycle Lifecycle { get; }
	}

	public interface ILifecycleObserver : IJavaObject
	{
	}

	public interface ILifecycleEventObserver : ILifecycleObserver
	{
		void OnStateChanged(ILifecycleOwner source, Lifecycle.Event e);
	}

	public abstract class Lifecycle : Java.Lang.Object
	{
		public abstract State CurrentState { get; }
		public abstract void AddObserver(ILifecycleObserver observer);
		public abstract void RemoveObserver(ILifecycleObserver observer);

		public sealed class State : Java.Lang.Object, IComparable<State>
		{
			private readonly int _order;
			private readonly string _name;
			private State(int order, string name) { _order = order; _name = name; }
			public static State Destroyed { get; } = new State(0, "DESTROYED");
			public static State Initialized { get; } = new State(1, "INITIALIZED");
			public static State Created { get; } = new State(2, "CREATED");
			public static State Started { get; } = new State(3, "STARTED");
			public static State Resumed { get; } = new State(4, "RESUMED");
			public bool IsAtLeast(State state) => _order >= state._order;
			public int CompareTo(State other) => _order.CompareTo(other._order);
			public override string ToString() => _name;
		}

		public sealed class Event : Java.Lang.Object
		{
			private readonly string _name;
			private Event(string name, State target) { _name = name; TargetState = target; }
			public State TargetState { get; }
			public static Event OnCreate { get; } = new Event("ON_CREATE", State.Created);
			public static Event OnStart { get; } = new Event("ON_START", State.Started);
			public static Event OnResume { get; } = new Event("ON_RESUME", State.Resumed);
			public static Event OnPause { get; } = new Event("ON_PAUSE", State.Started);
			public static Event OnStop { get; } = new Event("ON_STOP", State.Created);
			public static Event OnDestroy { get; } = new Event("ON_DESTROY", State.Destroyed);
			public override string ToString() => _name;
		}
	}

	/// <summary>Keeps a lifecycle's state and tells observers of each event.</summary>
	public class LifecycleRegistry : Lifecycle
	{
		private readonly ILifecycleOwner _owner;
		private readonly List<ILifecycleObserver> _observers = new List<ILifecycleObserver>();
		private State _state = State.Initialized;

		public LifecycleRegistry(ILifecycleOwner provider) { _owner = provider; }

		public override State CurrentState => _state;
		/// <summary>
		/// Unlike AndroidX, which moves a newly added observer through every event up to the
		/// current state, this stub only stores it. An observer added after OnCreate gets no
		/// catch-up ON_CREATE and hears only the events that follow.
		/// </summary>
		public override void AddObserver(ILifecycleObserver observer) => _observers.Add(observer);
		public override void RemoveObserver(ILifecycleObserver observer) => _observers.Remove(observer);

		public void HandleLifecycleEvent(Event e)
		{
			if (_state == e.TargetState) return;
			_state = e.TargetState;
			foreach (var o in _observers.OfType<ILifecycleEventObserver>().ToList()) o.OnStateChanged(_owner, e);
		}
	}
}

namespace AndroidX.Activity
{
	/// <summary>An activity with a lifecycle that follows its callbacks.</summary>
	public class ComponentActivity : Android.App.Activity, ILifecycleOwner
	{
		private readonly LifecycleRegistry _lifecycle;

		public ComponentActivity() { _lifecycle = new LifecycleRegistry(this); }
		protected ComponentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _lifecycle = new LifecycleRegistry(this); }

		public Lifecycle.Lifecycle Lifecycle => _lifecycle;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			_lifecycle.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnCreate);
		}

		protected override void OnStart()
		{
			base.OnStart();
			_lifecycle.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnStart);
		}

		protected override void OnResume()
		{
			base.OnResume();
			_lifecycle.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnResume);
		}

		protected override void OnPause()
		{
			_lifecycle.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnPause);
			base.OnPause();
		}

		protected override void OnStop()
		{
			_lifecycle.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnStop);
			base.OnStop();
		}

		protected override void OnDestroy()
		{
			_lifecycle.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnDestroy);
			base.OnDestroy();
		}
	}
}

namespace AndroidX.Fragment.App
{
	/// <summary>An activity that hosts fragments: its fragment manager follows the activity's lifecycle.</summary>
	public class FragmentActivity : AndroidX.Activity.ComponentActivity
	{
		public FragmentActivity() { SupportFragmentManager = new FragmentManager(this, null); }
		protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { SupportFragmentManager = new FragmentManager(this, null); }

		public FragmentManager SupportFragmentManager { get; }

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SupportFragmentManager.DispatchState(Fragment.StateCreated);
		}

		protected override void OnStart()
		{
			base.OnStart();
			SupportFragmentManager.DispatchState(Fragment.StateStarted);
		}

		protected override void OnPostResume()
		{
			base.OnPostResume();
			OnResumeFragments();
		}

		protected virtual void OnResumeFragments() => SupportFragmentManager.DispatchState(Fragment.StateResumed);

		protected override void OnPause()
		{
			SupportFragmentManager.DispatchState(Fragment.StateStarted);
			base.OnPause();
		}

		/// <summary>
		/// Unlike AndroidX, this stub never calls the fragments' OnSaveInstanceState and writes
		/// none of their state into outState. It only marks the manager as state-saved, so any
		/// later Commit throws until the fragments reach Started again.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			SupportFragmentManager.IsStateSaved = true;
		}

		protected override void OnStop()
		{
			SupportFragmentManager.IsStateSaved = true;
			SupportFragmentManager.DispatchState(Fragment.StateCreated);
			base.OnStop();
		}

		protected override void OnDestroy()
		{
			SupportFragmentManager.DispatchState(Fragment.StateInitializing);
			SupportFragmentManager.IsDestroyed = true;
			base.OnDestroy();
		}

		public override void OnBackPressed()
		{
			if (SupportFragmentManager.PopBackStackImmediate()) return;
			base.OnBackPressed();
		}

		/// <summary>
		/// Unlike AndroidX, which gives a result only to the fragment that started the request,
		/// this stub passes every result to each added fragment with the unchanged request code.
		/// Fragment.StartActivityForResult here also passes the code to the activity unchanged.
		/// </summary>
		protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			foreach (var f in SupportFragmentManager.Fragments.ToList()) f.OnActivityResult(requestCode, resultCode, data);
		}

		internal void ResetStateSaved() => SupportFragmentManager.IsStateSaved = false;
	}

	/// <summary>
	/// A part of a screen: the fragment manager moves it through its lifecycle (attach, create, view, start, resume, and back).
	/// </summary>
	[Register("androidx/fragment/app/Fragment")]
	public class Fragment : Java.Lang.Object, ILifecycleOwner
	{
		internal const int StateInitializing = 0;
		internal const int StateAttached = 1;
		internal const int StateCreated = 2;
		internal const int StateViewCreated = 3;
		internal const int StateStarted = 5;
		internal const int StateResumed = 7;

		private readonly LifecycleRegistry _lifecycle;
		private FragmentManager _childFragmentManager;
		private ViewLifecycle _viewLifecycleOwner;

		public Fragment() { _lifecycle = new LifecycleRegistry(this); }
		protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _lifecycle = new LifecycleRegistry(this); }

		internal int State { get; set; }
		internal FragmentManager Manager { get; set; }
		internal int ContainerId { get; set; }
		internal bool Removing { get; set; }
		internal Bundle SavedState { get; set; }

		public Lifecycle.Lifecycle Lifecycle => _lifecycle;
		public ILifecycleOwner ViewLifecycleOwner => _viewLifecycleOwner ?? throw new Java.Lang.IllegalStateException("Can't access the Fragment View's LifecycleOwner when getView() is null");
		public Bundle Arguments { get; set; }
		public string Tag { get; internal set; }
		public int Id => ContainerId;
		public virtual View View => _view;
		private View _view;
		public FragmentActivity Activity => Manager?.HostActivity;
		public virtual Context Context => Activity;
		public Resources Resources => RequireContext().Resources;
		public Fragment ParentFragment => Manager?.ParentFragment;
		public FragmentManager FragmentManager => Manager;
		public FragmentManager ParentFragmentManager => Manager ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not associated with a fragment manager.");
		public FragmentManager ChildFragmentManager => _childFragmentManager ??= new FragmentManager(null, this);
		internal bool HasChildBackStack => _childFragmentManager != null && _childFragmentManager.BackStackEntryCount > 0;
		public LayoutInflater LayoutInflater => LayoutInflater.From(RequireContext());
		public bool IsAdded => Manager != null && !Removing;
		public bool IsDetached { get; private set; }
		public bool IsHidden { get; internal set; }
		public bool IsRemoving => Removing;
		public bool IsResumed => State >= StateResumed;
		public bool IsVisible => IsAdded && !IsHidden && View != null && View.IsAttachedToWindow && View.Visibility == ViewStates.Visible;
		public bool IsStateSaved => Manager?.IsStateSaved ?? false;
		/// <summary>
		/// In this stub the flag is stored and nothing reads it. A retained fragment is destroyed
		/// and recreated like any other, unlike AndroidX, where it survives a configuration change.
		/// </summary>
		public bool RetainInstance { get; set; }
		public bool HasOptionsMenu { get; private set; }
		public bool UserVisibleHint { get; set; } = true;
		public void SetHasOptionsMenu(bool hasMenu) => HasOptionsMenu = hasMenu;

		public Context RequireContext() => Context ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to a context.");
		public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to an activity.");
		public View RequireView() => View ?? throw new Java.Lang.IllegalStateException($"Fragment {this} did not return a View from onCreateView() or this was called before onCreateView().");
		public string GetString(int resId) => Resources.GetString(resId);

		public virtual void OnAttach(Context context) { }
		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
		public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
		public virtual void OnActivityCreated(Bundle savedInstanceState) { }
		public virtual void OnStart() { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
		public virtual void OnStop() { }
		public virtual void OnDestroyView() { }
		public virtual void OnDestroy() { }
		public virtual void OnDetach() { }
		public virtual void OnSaveInstanceState(Bundle outState) { }
		public virtual void OnHiddenChanged(bool hidden) { }
		public virtual void OnConfigurationChanged(Configuration newConfig) { }
		public virtual void OnLowMemory() { }
		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
		public virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults) { }
		public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { }

		public void StartActivity(Intent intent) => RequireActivity().StartActivity(intent);
		public void StartActivityForResult(Intent intent, int requestCode) => RequireActivity().StartActivityForResult(intent, requestCode);
		public void RequestPermissions(string[] permissions, int requestCode) => RequireActivity().RequestPermissions(permissions, requestCode);

		// The manager drives these.
		internal void PerformAttach(FragmentManager manager)
		{
			Manager = manager;
			IsDetached = false;
			OnAttach(Context);
			State = StateAttached;
		}

		internal void PerformCreate()
		{
			OnCreate(SavedState);
			_lifecycle.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnCreate);
			State = StateCreated;
		}

		internal void PerformCreateView(ViewGroup container)
		{
			var inflater = LayoutInflater.From(RequireContext());
			_view = OnCreateView(inflater, container, SavedState);
			if (_view != null)
			{
				_viewLifecycleOwner = new ViewLifecycle();
				if (container != null && _view.Parent == null) container.AddView(_view);
				if (IsHidden) _view.Visibility = ViewStates.Gone;
				OnViewCreated(_view, SavedState);
				OnActivityCreated(SavedState);
				OnViewStateRestored(SavedState);
				_viewLifecycleOwner.Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnCreate);
			}
			_childFragmentManager?.DispatchState(StateCreated);
			State = StateViewCreated;
		}

		internal void PerformStart()
		{
			OnStart();
			_lifecycle.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnStart);
			_viewLifecycleOwner?.Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnStart);
			State = StateStarted;
			_childFragmentManager?.DispatchState(StateStarted);
		}

		internal void PerformResume()
		{
			OnResume();
			_lifecycle.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnResume);
			_viewLifecycleOwner?.Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnResume);
			State = StateResumed;
			_childFragmentManager?.DispatchState(StateResumed);
		}

		internal void PerformPause()
		{
			_childFragmentManager?.DispatchState(StateStarted);
			_viewLifecycleOwner?.Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnPause);
			_lifecycle.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnPause);
			OnPause();
			State = StateStarted;
		}

		internal void PerformStop()
		{
			_childFragmentManager?.DispatchState(StateViewCreated);
			_viewLifecycleOwner?.Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnStop);
			_lifecycle.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnStop);
			OnStop();
			State = StateViewCreated;
		}

		internal void PerformDestroyView()
		{
			_childFragmentManager?.DispatchState(StateCreated);
			_viewLifecycleOwner?.Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnDestroy);
			OnDestroyView();
			if (_view?.Parent is ViewGroup parent) parent.RemoveView(_view);
			_view = null;
			_viewLifecycleOwner = null;
			State = StateCreated;
		}

		internal void PerformDestroy()
		{
			_childFragmentManager?.DispatchState(StateInitializing);
			_lifecycle.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnDestroy);
			OnDestroy();
			State = StateAttached;
		}

		internal void PerformDetach()
		{
			OnDetach();
			IsDetached = true;
			State = StateInitializing;
		}

		private sealed class ViewLifecycle : Java.Lang.Object, ILifecycleOwner
		{
			public ViewLifecycle() { Registry = new LifecycleRegistry(this); }
			public LifecycleRegistry Registry { get; }
			public Lifecycle.Lifecycle Lifecycle => Registry;
		}
	}

	public interface IContextMenu : IMenu
	{
	}

	public interface IContextMenuContextMenuInfo : IJavaObject
	{
	}

	/// <summary>A fragment shown in its own dialog (when ShowsDialog), or in a container like any fragment.</summary>
	public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
	{
		public const int StyleNormal = 0;
		public const int StyleNoTitle = 1;
		public const int StyleNoFrame = 2;
		public const int StyleNoInput = 3;

		private bool _cancelable = true;
		private bool _dismissed;

		public DialogFragment() { }
		protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Dialog Dialog { get; private set; }
		public bool ShowsDialog { get; set; } = true;
		public virtual int Theme { get; private set; }
		public int Style { get; private set; }

		public virtual bool Cancelable
		{
			get => _cancelable;
			set
			{
				_cancelable = value;
				Dialog?.SetCancelable(value);
			}
		}

		/// <summary>
		/// Unlike AndroidX, this stub does not switch to the panel theme for StyleNoFrame or
		/// StyleNoInput when theme is 0. Nothing here applies Style to the dialog either, so no
		/// window features or input flags follow from it.
		/// </summary>
		public void SetStyle(int style, int theme)
		{
			Style = style;
			if (theme != 0) Theme = theme;
		}

		public Dialog RequireDialog() => Dialog ?? throw new Java.Lang.IllegalStateException($"DialogFragment {this} does not have a Dialog.");

		public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(RequireContext(), Theme);

		public virtual void OnCancel(IDialogInterface dialog) { }

		public virtual void OnDismiss(IDialogInterface dialog)
		{
			if (!_dismissed) DismissInternal(true);
		}

		public virtual void Show(FragmentManager manager, string tag)
		{
			_dismissed = false;
			manager.BeginTransaction().Add(this, tag).Commit();
		}

		public void ShowNow(FragmentManager manager, string tag)
		{
			_dismissed = false;
			manager.BeginTransaction().Add(this, tag).CommitNow();
		}

		public virtual void Dismiss() => DismissInternal(false);
		public virtual void DismissAllowingStateLoss() => DismissInternal(true);
		/// <summary>
		/// Unlike AndroidX, where DismissNow runs its removal at once and does not allow state
		/// loss, this stub posts the removal as a normal commit that allows state loss.
		/// </summary>
		public void DismissNow() => DismissInternal(true);

		private void DismissInternal(bool allowStateLoss)
		{
			if (_dismissed) return;
			_dismissed = true;
			if (Dialog != null && Dialog.IsShowing) Dialog.Dismiss();
			if (Manager != null && !Removing)
			{
				var transaction = Manager.BeginTransaction().Remove(this);
				if (allowStateLoss) transaction.CommitAllowingStateLoss();
				else transaction.Commit();
			}
		}

		public override void OnStart()
		{
			base.OnStart();
			Dialog?.Show();
		}

		public override void OnStop()
		{
			base.OnStop();
			if (Dialog?.IsShowing == true) Dialog.Window.Detach();
		}

		internal void CreateDialog()
		{
			if (!ShowsDialog || Dialog != null) return;
			Dialog = OnCreateDialog(SavedState);
			Dialog.SetCancelable(_cancelable);
			Dialog.SetOnCancelListener(this);
			Dialog.SetOnDismissListener(this);
			if (View != null && View.Parent == null) Dialog.SetContentView(View);
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
			if (Dialog != null)
			{
				_dismissed = true;
				Dialog.SetOnDismissListener(null);
				if (Dialog.IsShowing) Dialog.Dismiss();
				Dialog = null;
			}
		}
	}

	public abstract class FragmentTransaction : Java.Lang.Object
	{
		public abstract FragmentTransaction Add(int containerViewId, Fragment fragment);
		public abstract FragmentTransaction Add(int containerViewId, Fragment fragment, string tag);
		public abstract FragmentTransaction Add(Fragment fragment, string tag);
		public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment);
		public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag);
		public abstract FragmentTransaction Remove(Fragment fragment);
		public abstract FragmentTransaction Show(Fragment fragment);
		public abstract FragmentTransaction Hide(Fragment fragment);
		public abstract FragmentTransaction Detach(Fragment fragment);
		public abstract FragmentTransaction Attach(Fragment fragment);
		public abstract FragmentTransaction AddToBackStack(string name);
		public abstract FragmentTransaction SetCustomAnimations(int enter, int exit);
		public abstract FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit);
		public abstract FragmentTransaction SetReorderingAllowed(bool reorderingAllowed);
		public abstract FragmentTransaction SetTransition(int transit);
		public abstract FragmentTransaction RunOnCommit(Java.Lang.IRunnable runnable);
		public abstract FragmentTransaction RunOnCommit(Action action);
		public abstract int Commit();
		public abstract int CommitAllowingStateLoss();
		public abstract void CommitNow();
		public abstract void CommitNowAllowingStateLoss();
		public abstract bool IsEmpty { get; }
	}

	/// <summary>
	/// Keeps a host's fragments and back stack: transactions add, replace, remove, show and hide fragments; committed ones run
	/// on the main looper, CommitNow at once; each fragment is moved to the host's state.
	/// </summary>
	public class FragmentManager : Java.Lang.Object
	{
		public const int PopBackStackInclusive = 1;

		private readonly List<Fragment> _added = new List<Fragment>();
		private readonly List<BackStackRecord> _backStack = new List<BackStackRecord>();
		private readonly List<IOnBackStackChangedListener> _backStackListeners = new List<IOnBackStackChangedListener>();
		private readonly Queue<BackStackRecord> _pending = new Queue<BackStackRecord>();
		private int _hostState = Fragment.StateInitializing;
		private int _nextId = 1;
		private bool _executing;

		internal FragmentManager(FragmentActivity activity, Fragment parent)
		{
			_activity = activity;
			ParentFragment = parent;
			if (parent != null) _hostState = parent.State >= Fragment.StateViewCreated ? Math.Min(parent.State, Fragment.StateResumed) : Fragment.StateCreated;
		}

		private readonly FragmentActivity _activity;
		internal FragmentActivity HostActivity => _activity ?? ParentFragment?.Activity;
		internal Fragment ParentFragment { get; }
		public bool IsStateSaved { get; internal set; }
		public bool IsDestroyed { get; internal set; }
		public IList<Fragment> Fragments => _added.ToList();
		public int BackStackEntryCount => _backStack.Count;
		public IBackStackEntry GetBackStackEntryAt(int index) => _backStack[index];

		public event EventHandler BackStackChanged;
		public void AddOnBackStackChangedListener(IOnBackStackChangedListener listener) => _backStackListeners.Add(listener);
		public void RemoveOnBackStackChangedListener(IOnBackStackChangedListener listener) => _backStackListeners.Remove(listener);

		public FragmentTransaction BeginTransaction() => new BackStackRecord(this);

		public Fragment FindFragmentByTag(string tag) => _added.LastOrDefault(f => f.Tag == tag) ?? _backStack.SelectMany(r => r.RemovedFragments).LastOrDefault(f => f.Tag == tag);
		public Fragment FindFragmentById(int id) => _added.LastOrDefault(f => f.ContainerId == id) ?? _added.LastOrDefault(f => f.View?.Id == id);

		public bool ExecutePendingTransactions()
		{
			if (_executing) return false;
			_executing = true;
			var any = false;
			try
			{
				while (_pending.Count > 0)
				{
					_pending.Dequeue().Execute(false);
					any = true;
				}
			}
			finally
			{
				_executing = false;
			}
			return any;
		}

		public void PopBackStack() => new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() => PopBackStackImmediate());
		public void PopBackStack(string name, int flags) => new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() => PopBackStackImmediate(name, flags));

		public bool PopBackStackImmediate()
		{
			ExecutePendingTransactions();
			foreach (var f in _added.ToList())
				if (f.Manager == this && f.IsAdded && f.State >= Fragment.StateCreated && f.HasChildBackStack && f.ChildFragmentManager.PopBackStackImmediate()) return true;
			if (_backStack.Count == 0) return false;
			var record = _backStack[_backStack.Count - 1];
			_backStack.RemoveAt(_backStack.Count - 1);
			record.Execute(true);
			RaiseBackStackChanged();
			return true;
		}

		public bool PopBackStackImmediate(string name, int flags)
		{
			ExecutePendingTransactions();
			// Unlike AndroidX, a null name here works from the top entry only. Without the
			// inclusive flag the index moves past the end and the call returns false with nothing
			// popped; AndroidX pops the top entry. With the flag, only the top entry is popped;
			// AndroidX pops every entry.
			var index = name == null ? _backStack.Count - 1 : _backStack.FindLastIndex(r => r.Name == name);
			if (index < 0) return false;
			if ((flags & PopBackStackInclusive) == 0) index++;
			if (index >= _backStack.Count) return false;
			while (_backStack.Count > index)
			{
				var record = _backStack[_backStack.Count - 1];
				_backStack.RemoveAt(_backStack.Count - 1);
				record.Execute(true);
			}
			RaiseBackStackChanged();
			return true;
		}

		private void RaiseBackStackChanged()
		{
			foreach (var l in _backStackListeners.ToList()) l.OnBackStackChanged();
			BackStackChanged?.Invoke(this, EventArgs.Empty);
		}

		internal void Enqueue(BackStackRecord record, bool allowStateLoss)
		{
			if (IsStateSaved && !allowStateLoss) throw new Java.Lang.IllegalStateException("Can not perform this action after onSaveInstanceState");
			_pending.Enqueue(record);
			new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() => ExecutePendingTransactions());
		}

		internal void ExecuteNow(BackStackRecord record, bool allowStateLoss)
		{
			if (IsStateSaved && !allowStateLoss) throw new Java.Lang.IllegalStateException("Can not perform this action after onSaveInstanceState");
			ExecutePendingTransactions();
			record.Execute(false);
		}

		internal void AddToBackStack(BackStackRecord record)
		{
			_backStack.Add(record);
			RaiseBackStackChanged();
		}

		internal int NextId() => _nextId++;

		internal void AddFragment(Fragment fragment)
		{
			if (_added.Contains(fragment)) return;
			_added.Add(fragment);
			fragment.Removing = false;
			if (fragment.Manager != this) fragment.PerformAttach(this);
			MoveToState(fragment, _hostState);
		}

		internal void RemoveFragment(Fragment fragment)
		{
			if (!_added.Remove(fragment)) return;
			fragment.Removing = true;
			MoveToState(fragment, Fragment.StateInitializing);
			fragment.Manager = null;
			fragment.Removing = false;
		}

		internal void SetHidden(Fragment fragment, bool hidden)
		{
			if (fragment.IsHidden == hidden) return;
			fragment.IsHidden = hidden;
			if (fragment.View != null) fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
			fragment.OnHiddenChanged(hidden);
		}

		internal void DispatchState(int state)
		{
			_hostState = state;
			if (state >= Fragment.StateStarted) IsStateSaved = false;
			ExecutePendingTransactionsIfAllowed();
			foreach (var f in _added.ToList()) MoveToState(f, state);
		}

		private void ExecutePendingTransactionsIfAllowed()
		{
			if (_hostState >= Fragment.StateCreated) ExecutePendingTransactions();
		}

		private ViewGroup FindContainer(int containerId)
		{
			if (containerId == 0) return null;
			View root = ParentFragment != null ? ParentFragment.View : HostActivity?.Window.DecorView;
			return root?.FindViewById(containerId) as ViewGroup
				?? throw new Java.Lang.IllegalArgumentException($"No view found for id 0x{containerId:x} for fragment");
		}

		/// <summary>Moves a fragment up or down, one step at a time, to the target state.</summary>
		internal void MoveToState(Fragment f, int target)
		{
			while (f.State < target)
			{
				switch (f.State)
				{
					case Fragment.StateInitializing: f.PerformAttach(this); break;
					case Fragment.StateAttached: f.PerformCreate(); break;
					case Fragment.StateCreated:
						if (f is DialogFragment dialogFragment && f.ContainerId == 0)
						{
							f.PerformCreateView(null);
							dialogFragment.CreateDialog();
						}
						else f.PerformCreateView(FindContainer(f.ContainerId));
						break;
					case Fragment.StateViewCreated: f.PerformStart(); break;
					case Fragment.StateStarted: f.PerformResume(); break;
					default: return;
				}
			}
			while (f.State > target)
			{
				switch (f.State)
				{
					case Fragment.StateResumed: f.PerformPause(); break;
					case Fragment.StateStarted: f.PerformStop(); break;
					case Fragment.StateViewCreated: f.PerformDestroyView(); break;
					case Fragment.StateCreated: f.PerformDestroy(); break;
					case Fragment.StateAttached: f.PerformDetach(); break;
					default: return;
				}
			}
		}

		public interface IOnBackStackChangedListener : IJavaObject
		{
			void OnBackStackChanged();
		}

		public interface IBackStackEntry : IJavaObject
		{
			int Id { get; }
			string Name { get; }
		}

		/// <summary>A transaction: its operations, run forward when committed and backward when popped.</summary>
		internal sealed class BackStackRecord : FragmentTransaction, IBackStackEntry
		{
			private readonly FragmentManager _manager;
			private readonly List<(string op, Fragment fragment, int containerId, string tag)> _ops = new List<(string, Fragment, int, string)>();
			private readonly List<Action> _onCommit = new List<Action>();
			private readonly List<(Fragment fragment, string op)> _done = new List<(Fragment, string)>();
			private bool _addToBackStack;
			private bool _committed;

			public BackStackRecord(FragmentManager manager) { _manager = manager; }

			public int Id { get; private set; } = -1;
			public string Name { get; private set; }
			public IEnumerable<Fragment> RemovedFragments => _done.Where(d => d.op == "remove").Select(d => d.fragment);

			private FragmentTransaction Op(string op, Fragment fragment, int containerId = 0, string tag = null)
			{
				_ops.Add((op, fragment, containerId, tag));
				return this;
			}

			public override FragmentTransaction Add(int containerViewId, Fragment fragment) => Op("add", fragment, containerViewId);
			public override FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op("add", fragment, containerViewId, tag);
			public override FragmentTransaction Add(Fragment fragment, string tag) => Op("add", fragment, 0, tag);
			public override FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op("replace", fragment, containerViewId);
			public override FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op("replace", fragment, containerViewId, tag);
			public override FragmentTransaction Remove(Fragment fragment) => Op("remove", fragment);
			public override FragmentTransaction Show(Fragment fragment) => Op("show", fragment);
			public override FragmentTransaction Hide(Fragment fragment) => Op("hide", fragment);
			/// <summary>
			/// Unlike AndroidX, where Detach keeps the fragment in its manager and destroys only
			/// its view, this stub records a full remove. The fragment runs OnDestroy and OnDetach,
			/// loses its Manager, and Attach later recreates it from the start.
			/// </summary>
			public override FragmentTransaction Detach(Fragment fragment) => Op("remove", fragment);
			public override FragmentTransaction Attach(Fragment fragment) => Op("add", fragment, fragment.ContainerId, fragment.Tag);

			public override FragmentTransaction AddToBackStack(string name)
			{
				_addToBackStack = true;
				Name = name;
				return this;
			}

			/// <summary>
			/// These four calls ignore their arguments in this stub and return the same
			/// transaction. Unlike AndroidX, no animations or transitions run, and no reordering of
			/// operations takes place.
			/// </summary>
			public override FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
			public override FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
			public override FragmentTransaction SetReorderingAllowed(bool reorderingAllowed) => this;
			public override FragmentTransaction SetTransition(int transit) => this;
			public override FragmentTransaction RunOnCommit(Java.Lang.IRunnable runnable) { _onCommit.Add(runnable.Run); return this; }
			public override FragmentTransaction RunOnCommit(Action action) { _onCommit.Add(action); return this; }
			public override bool IsEmpty => _ops.Count == 0;

			private void CheckNotCommitted()
			{
				if (_committed) throw new Java.Lang.IllegalStateException("commit already called");
				_committed = true;
			}

			public override int Commit() => CommitInternal(false);
			public override int CommitAllowingStateLoss() => CommitInternal(true);

			private int CommitInternal(bool allowStateLoss)
			{
				CheckNotCommitted();
				Id = _addToBackStack ? _manager.NextId() : -1;
				_manager.Enqueue(this, allowStateLoss);
				return Id;
			}

			public override void CommitNow()
			{
				if (_addToBackStack) throw new Java.Lang.IllegalStateException("This transaction is already being added to the back stack");
				CheckNotCommitted();
				_manager.ExecuteNow(this, false);
			}

			/// <summary>
			/// Unlike AndroidX, which throws here for a transaction added to the back stack, this
			/// stub has no such check. The record then joins the back stack when Execute runs.
			/// </summary>
			public override void CommitNowAllowingStateLoss()
			{
				CheckNotCommitted();
				_manager.ExecuteNow(this, true);
			}

			/// <summary>Runs the operations (or, when popping, undoes what they did, last first).</summary>
			public void Execute(bool pop)
			{
				if (!pop)
				{
					_done.Clear();
					foreach (var (op, fragment, containerId, tag) in _ops)
					{
						switch (op)
						{
							case "add":
								fragment.ContainerId = containerId;
								if (tag != null) fragment.Tag = tag;
								_manager.AddFragment(fragment);
								_done.Add((fragment, "add"));
								break;
							case "replace":
								foreach (var old in _manager._added.Where(f => f.ContainerId == containerId).ToList())
								{
									_manager.RemoveFragment(old);
									_done.Add((old, "remove"));
								}
								fragment.ContainerId = containerId;
								if (tag != null) fragment.Tag = tag;
								_manager.AddFragment(fragment);
								_done.Add((fragment, "add"));
								break;
							case "remove":
								_manager.RemoveFragment(fragment);
								_done.Add((fragment, "remove"));
								break;
							case "show":
								_manager.SetHidden(fragment, false);
								_done.Add((fragment, "show"));
								break;
							case "hide":
								_manager.SetHidden(fragment, true);
								_done.Add((fragment, "hide"));
								break;
						}
					}
					foreach (var action in _onCommit) action();
					if (_addToBackStack) _manager.AddToBackStack(this);
				}
				else
				{
					for (var i = _done.Count - 1; i >= 0; i--)
					{
						var (fragment, op) = _done[i];
						switch (op)
						{
							case "add": _manager.RemoveFragment(fragment); break;
							case "remove": _manager.AddFragment(fragment); break;
							case "show": _manager.SetHidden(fragment, true); break;
							case "hide": _manager.SetHidden(fragment, false); break;
						}
					}
				}
			}
		}
	}
}
