// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	[Flags]
	public enum GravityFlags
	{
		NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterVertical = 16, CenterHorizontal = 1, Center = 17,
		FillVertical = 112, FillHorizontal = 7, Fill = 119, Start = 8388611, End = 8388613, ClipHorizontal = 8, ClipVertical = 128,
		RelativeLayoutDirection = 8388608, HorizontalGravityMask = 7, VerticalGravityMask = 112
	}

	public enum LayoutDirection { Ltr = 0, Rtl = 1, Inherit = 2, Locale = 3 }

	public enum TextDirection { Inherit = 0, FirstStrong = 1, AnyRtl = 2, Ltr = 3, Rtl = 4, Locale = 5 }

	public enum FocusSearchDirection { Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130 }

	public enum LayerType { None = 0, Software = 1, Hardware = 2 }

	public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }

	/// <summary>The outline of a view (for shadows and clipping).</summary>
	public sealed class Outline : Java.Lang.Object
	{
		public Rect Rect { get; private set; }
		public float Radius { get; private set; }
		public float Alpha { get; set; } = 1f;
		public bool IsEmpty => Rect == null;
		public void SetRect(int left, int top, int right, int bottom) { Rect = new Rect(left, top, right, bottom); Radius = 0; }
		public void SetRoundRect(int left, int top, int right, int bottom, float radius) { Rect = new Rect(left, top, right, bottom); Radius = radius; }
		public void SetRoundRect(Rect rect, float radius) { Rect = new Rect(rect); Radius = radius; }
		/// <summary>
		/// For a non-square rectangle this stores a rounded rect whose radius is half the shorter
		/// side, unlike Android, which records an oval path. For a square, both give the same
		/// circle.
		/// </summary>
		public void SetOval(int left, int top, int right, int bottom) { Rect = new Rect(left, top, right, bottom); Radius = Math.Min(right - left, bottom - top) / 2f; }
		public void SetEmpty() => Rect = null;
	}

	/// <summary>Runs frame callbacks on the main looper about every 16 ms (one display frame).</summary>
	public sealed class Choreographer : Java.Lang.Object
	{
		private const long FrameMillis = 16;
		private static readonly Choreographer _instance = new();
		private readonly Handler _handler = new(Looper.MainLooper);
		private readonly List<IFrameCallback> _callbacks = new();

		public static Choreographer Instance => _instance;

		public interface IFrameCallback
		{
			void DoFrame(long frameTimeNanos);
		}

		public void PostFrameCallback(IFrameCallback callback)
		{
			_callbacks.Add(callback);
			// Callbacks run after a fixed 16 ms delay on the main looper rather than on the
			// display's frame signal as on Android. frameTimeNanos is uptime milliseconds times a
			// million.
			_handler.PostDelayed(() =>
			{
				if (_callbacks.Remove(callback))
					callback.DoFrame(SystemClock.UptimeMillis() * 1_000_000);
			}, FrameMillis);
		}

		public void RemoveFrameCallback(IFrameCallback callback) => _callbacks.Remove(callback);
	}

	/// <summary>Gives a view's outline.</summary>
	public abstract class ViewOutlineProvider : Java.Lang.Object
	{
		protected ViewOutlineProvider() { }
		protected ViewOutlineProvider(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public abstract void GetOutline(View view, Outline outline);

		/// <summary>
		/// Background always gives the bounds rectangle here. Android asks the background drawable
		/// for its outline and, when there is no background, gives the bounds with alpha 0.
		/// </summary>
		public static ViewOutlineProvider Background { get; } = new Bounds();
		public static ViewOutlineProvider BoundsProvider { get; } = new Bounds();

		private sealed class Bounds : ViewOutlineProvider
		{
			public override void GetOutline(View view, Outline outline) => outline.SetRect(0, 0, view.Width, view.Height);
		}
	}

	/// <summary>Sends touches in a bigger area (in the parent) to a child view.</summary>
	public class TouchDelegate : Java.Lang.Object
	{
		public TouchDelegate(Rect bounds, View delegateView) { Bounds = bounds; DelegateView = delegateView; }
		public Rect Bounds { get; }
		public View DelegateView { get; }

		public virtual bool OnTouchEvent(MotionEvent e)
		{
			// Unlike Android, only a Down outside Bounds is refused. Every later event goes to the
			// delegate, even for a gesture that began outside, and always at the delegate's
			// centre. Android forwards only a gesture that began inside Bounds and moves points
			// that leave the slop area off the delegate.
			if (!Bounds.Contains((int)e.GetX(), (int)e.GetY()) && e.ActionMasked == MotionEventActions.Down) return false;
			var local = MotionEvent.Obtain(e);
			local.SetLocation(DelegateView.Width / 2f, DelegateView.Height / 2f);
			return DelegateView.DispatchTouchEvent(local);
		}
	}

	[Flags]
	public enum ScrollAxis { None = 0, Horizontal = 1, Vertical = 2 }

	public enum MeasureSpecMode { Unspecified = 0, AtMost = int.MinValue, Exactly = 1073741824 }

	[Flags]
	public enum SoftInput
	{
		StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5,
		AdjustUnspecified = 0, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48, MaskAdjust = 240, MaskState = 15
	}

	[Flags]
	public enum WindowManagerFlags
	{
		DimBehind = 2, NotFocusable = 8, NotTouchModal = 32, KeepScreenOn = 128, LayoutNoLimits = 512, Fullscreen = 1024,
		Secure = 8192, TranslucentStatus = 67108864, TranslucentNavigation = 134217728, DrawsSystemBarBackgrounds = int.MinValue
	}

	public enum FeedbackConstants { LongPress = 0, VirtualKey = 1, KeyboardTap = 3, ContextClick = 6, ClockTick = 4 }

	[Flags]
	public enum MotionEventActions
	{
		Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, PointerDown = 5, PointerUp = 6, HoverMove = 7, Scroll = 8,
		HoverEnter = 9, HoverExit = 10, Mask = 255, PointerIndexMask = 65280, PointerIndexShift = 8,
		Pointer1Down = 5, Pointer2Down = 261, Pointer1Up = 6, Pointer2Up = 262
	}

	public enum Keycode { Unknown = 0, Back = 4, Enter = 66, Del = 67, Menu = 82, Search = 84, Escape = 111 }

	public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }

	public static class MeasureSpec
	{
		private const int ModeMask = unchecked((int)0xC0000000);
		public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);
		public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);
		public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
	}

	public static class Gravity
	{
		public static GravityFlags GetAbsoluteGravity(GravityFlags gravity, LayoutDirection layoutDirection)
		{
			var g = (int)gravity;
			if ((g & (int)GravityFlags.RelativeLayoutDirection) == 0) return gravity;
			var horizontal = g & 7;
			g &= ~((int)GravityFlags.RelativeLayoutDirection | 7);
			var isStart = horizontal == 3;
			var isEnd = horizontal == 5;
			if (isStart) g |= layoutDirection == LayoutDirection.Rtl ? 5 : 3;
			else if (isEnd) g |= layoutDirection == LayoutDirection.Rtl ? 3 : 5;
			else g |= horizontal;
			return (GravityFlags)g;
		}
	}

	/// <summary>A touch: the host makes them with Obtain and hands them to DispatchTouchEvent.</summary>
	public sealed class MotionEvent : Java.Lang.Object
	{
		private (int id, float x, float y)[] _pointers;

		private MotionEvent() { }

		public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
			=> new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, _pointers = new[] { (0, x, y) }, RawX = x, RawY = y };

		/// <summary>A touch with several pointers at once.</summary>
		public static MotionEvent ObtainMulti(long downTime, long eventTime, MotionEventActions action, params (float x, float y)[] pointers)
			=> new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, _pointers = pointers.Select((p, i) => (i, p.x, p.y)).ToArray(), RawX = pointers[0].x, RawY = pointers[0].y };

		public static MotionEvent Obtain(MotionEvent other)
			=> new MotionEvent { DownTime = other.DownTime, EventTime = other.EventTime, Action = other.Action, _pointers = other._pointers.ToArray(), RawX = other.RawX, RawY = other.RawY };

		public MotionEventActions Action { get; set; }
		public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
		public int ActionIndex => ((int)Action & (int)MotionEventActions.PointerIndexMask) >> 8;
		public long DownTime { get; private set; }
		public long EventTime { get; private set; }
		public float RawX { get; private set; }
		public float RawY { get; private set; }
		public float X => GetX();
		public float Y => GetY();
		public int PointerCount => _pointers.Length;

		private readonly List<(float x, float y, long time)> _history = new List<(float, float, long)>();
		private readonly List<(int id, float x, float y)[]> _historyPointers = new List<(int id, float x, float y)[]>();

		/// <summary>Adds an earlier sample to this move (what a batched move carries).</summary>
		public void AddBatch(long eventTime, float x, float y)
		{
			_history.Add((GetX(), GetY(), EventTime));
			_historyPointers.Add(_pointers.ToArray());
			EventTime = eventTime;
			SetLocation(x, y);
		}

		public int HistorySize => _history.Count;
		public float GetHistoricalX(int pos) => _history[pos].x;
		public float GetHistoricalY(int pos) => _history[pos].y;
		public long GetHistoricalEventTime(int pos) => _history[pos].time;
		public float GetHistoricalX(int pointerIndex, int pos) => _historyPointers[pos][pointerIndex].x;
		public float GetHistoricalY(int pointerIndex, int pos) => _historyPointers[pos][pointerIndex].y;

		public float GetX() => _pointers[0].x;
		public float GetY() => _pointers[0].y;
		public float GetX(int pointerIndex) => _pointers[pointerIndex].x;
		public float GetY(int pointerIndex) => _pointers[pointerIndex].y;
		public int GetPointerId(int pointerIndex) => _pointers[pointerIndex].id;
		public int FindPointerIndex(int pointerId) => Array.FindIndex(_pointers, p => p.id == pointerId);

		public void OffsetLocation(float deltaX, float deltaY)
		{
			_pointers = _pointers.Select(p => (p.id, p.x + deltaX, p.y + deltaY)).ToArray();
		}

		public void SetLocation(float x, float y) => OffsetLocation(x - GetX(), y - GetY());

		/// <summary>
		/// Recycle does nothing, so the event stays usable, unlike Android, which returns it to a
		/// pool so it must not be touched afterwards.
		/// </summary>
		public void Recycle() { }
	}

	public sealed class KeyEvent : Java.Lang.Object
	{
		public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
		public KeyEventActions Action { get; }
		public Keycode KeyCode { get; }
	}

	public interface IViewParent : IJavaObject
	{
		IViewParent Parent { get; }
		void RequestLayout();
		void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
	}

	public interface IMenuItem : IJavaObject
	{
		int ItemId { get; }
		Java.Lang.ICharSequence TitleFormatted { get; }
		bool IsVisible { get; }
		bool IsEnabled { get; }
		IMenuItem SetVisible(bool visible);
		IMenuItem SetEnabled(bool enabled);
		IMenuItem SetTitle(string title);
		IMenuItem SetIcon(int iconRes);
	}

	public interface IMenu : IJavaObject
	{
		int Size();
		IMenuItem GetItem(int index);
		IMenuItem FindItem(int id);
		IMenuItem Add(int groupId, int itemId, int order, string title);
		void Clear();
	}

	/// <summary>A menu: a list of items.</summary>
	public sealed class Menu : Java.Lang.Object, IMenu
	{
		private readonly List<MenuItem> _items = new List<MenuItem>();

		public int Size() => _items.Count;
		public IMenuItem GetItem(int index) => _items[index];
		public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id);
		/// <summary>
		/// groupId and order are ignored and items keep insertion order, unlike Android, which
		/// sorts items by their order.
		/// </summary>
		public IMenuItem Add(int groupId, int itemId, int order, string title)
		{
			var item = new MenuItem(itemId, title);
			_items.Add(item);
			return item;
		}
		public void Clear() => _items.Clear();
	}

	public sealed class MenuItem : Java.Lang.Object, IMenuItem
	{
		public MenuItem(int itemId, string title) { ItemId = itemId; Title = title; }
		public int ItemId { get; }
		public string Title { get; private set; }
		public int IconResource { get; private set; }
		public Java.Lang.ICharSequence TitleFormatted => new Java.Lang.String(Title);
		public bool IsVisible { get; private set; } = true;
		public bool IsEnabled { get; private set; } = true;
		public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
		public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
		public IMenuItem SetTitle(string title) { Title = title; return this; }
		public IMenuItem SetIcon(int iconRes) { IconResource = iconRes; return this; }
	}

	/// <summary>
	/// A view: keeps its properties, listeners and frame; measures, lays out, draws and takes touches when its parent
	/// (or the window) asks.
	/// </summary>
	[Register("android/view/View")]
	public class View : Java.Lang.Object, Drawable.ICallback
	{
		/// <summary>View.MeasureSpec as Android nests it, for subclasses that name it unqualified.</summary>
		public static class MeasureSpec
		{
			public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => Android.Views.MeasureSpec.MakeMeasureSpec(size, mode);
			public static MeasureSpecMode GetMode(int measureSpec) => Android.Views.MeasureSpec.GetMode(measureSpec);
			public static int GetSize(int measureSpec) => Android.Views.MeasureSpec.GetSize(measureSpec);
		}

		public const int NoId = -1;
		private static int _nextGeneratedId = 1;

		/// <summary>An id for a view made in code: below the app's resource ids (0x7f…), never 0.</summary>
		public static int GenerateViewId() => System.Threading.Interlocked.Increment(ref _nextGeneratedId) & 0x00FFFFFF;

		private ViewStates _visibility = ViewStates.Visible;
		private bool _enabled = true;
		private ViewGroup.LayoutParams _layoutParameters;
		private Drawable _background;
		private IOnClickListener _clickListener;
		private IOnLongClickListener _longClickListener;
		private IOnTouchListener _touchListener;
		private IOnFocusChangeListener _focusChangeListener;
		private readonly List<IOnLayoutChangeListener> _layoutChangeListeners = new List<IOnLayoutChangeListener>();
		private readonly List<IOnAttachStateChangeListener> _attachStateListeners = new List<IOnAttachStateChangeListener>();
		private ViewTreeObserver _ownObserver;
		private bool _layoutRequested = true;
		private bool _focused;
		private readonly Dictionary<int, Java.Lang.Object> _keyedTags = new Dictionary<int, Java.Lang.Object>();

		public View(Context context) : this(context, null) { }
		public View(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
		public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
		public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
		{
			Context = context;
			if (attrs != null) ApplyViewAttributes(attrs);
		}
		protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		private void ApplyViewAttributes(IAttributeSet attrs)
		{
			if (ResourceTable.TryGetIdOfReference(attrs.IdAttribute, out var id)) Id = id;
			switch (attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "visibility"))
			{
				case "gone": _visibility = ViewStates.Gone; break;
				case "invisible": _visibility = ViewStates.Invisible; break;
			}
			_enabled = attrs.GetAttributeBooleanValue(XmlAttributeSet.AndroidNamespace, "enabled", true);
			Clickable = attrs.GetAttributeBooleanValue(XmlAttributeSet.AndroidNamespace, "clickable", false);
			Focusable = attrs.GetAttributeBooleanValue(XmlAttributeSet.AndroidNamespace, "focusable", false);
			Alpha = attrs.GetAttributeFloatValue(XmlAttributeSet.AndroidNamespace, "alpha", 1f);
			var tag = attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "tag");
			if (tag != null) Tag = new Java.Lang.String(Attr(tag));
			var description = attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "contentDescription");
			if (description != null) ContentDescription = Attr(description);
			var padding = attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "padding");
			if (padding != null) { var p = Dimension(padding); SetPadding(p, p, p, p); }
			int Side(string name, int current) => attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, name) is { } v ? Dimension(v) : current;
			var horizontal = attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "paddingHorizontal");
			var vertical = attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "paddingVertical");
			// Start and end padding are taken as left and right whatever the layout direction,
			// unlike Android, which resolves them by direction. paddingStart overrides
			// paddingLeft, which overrides paddingHorizontal: paddingHorizontal 4dp with
			// paddingLeft 8dp gives left 8dp and right 4dp.
			SetPadding(
				Side("paddingStart", Side("paddingLeft", horizontal != null ? Dimension(horizontal) : PaddingLeft)),
				Side("paddingTop", vertical != null ? Dimension(vertical) : PaddingTop),
				Side("paddingEnd", Side("paddingRight", horizontal != null ? Dimension(horizontal) : PaddingRight)),
				Side("paddingBottom", vertical != null ? Dimension(vertical) : PaddingBottom));
			if (attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "minHeight") is { } minHeight) MinimumHeight = Dimension(minHeight);
			if (attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "minWidth") is { } minWidth) MinimumWidth = Dimension(minWidth);
			var background = attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "background");
			if (background != null)
			{
				var value = Attr(background);
				if (value != null && value.StartsWith("#", StringComparison.Ordinal)) _background = new ColorDrawable(Color.ParseColor(value));
				else if (ResourceTable.TryGetIdOfReference(background, out var backgroundId)) _background = new Drawable { ResourceId = backgroundId };
			}
		}

		/// <summary>An attribute's value with references followed (null if a reference has no value loaded).</summary>
		protected internal string Attr(string raw) => Resources.Resolve(raw, Context?.Theme);

		protected internal int Dimension(string raw)
		{
			var value = Attr(raw);
			return value == null ? 0 : (int)Content.Res.Resources.ParseDimension(value, Resources.DisplayMetrics);
		}

		public Context Context { get; }
		public Resources Resources => Context?.Resources ?? Content.Res.Resources.System;
		public virtual int Id { get; set; } = NoId;
		public virtual Java.Lang.Object Tag { get; set; }
		public Java.Lang.Object GetTag(int key) => _keyedTags.TryGetValue(key, out var v) ? v : null;
		public void SetTag(int key, Java.Lang.Object tag) => _keyedTags[key] = tag;

		public IViewParent Parent { get; internal set; }
		public View RootView
		{
			get
			{
				View v = this;
				while (v.Parent is View p) v = p;
				return v;
			}
		}

		public virtual ViewStates Visibility
		{
			get => _visibility;
			set
			{
				if (_visibility == value) return;
				_visibility = value;
				// Only this view's OnVisibilityChanged runs, unlike Android, which also dispatches
				// the change to every descendant.
				OnVisibilityChanged(this, value);
				RequestLayout();
				Invalidate();
			}
		}

		public virtual bool Enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				RefreshDrawableState();
				Invalidate();
			}
		}

		public bool IsShown
		{
			get
			{
				for (View v = this; v != null; v = v.Parent as View)
					if (v.Visibility != ViewStates.Visible) return false;
				return IsAttachedToWindow;
			}
		}

		public bool Clickable { get; set; }
		public bool LongClickable { get; set; }
		public bool Focusable { get; set; }
		public bool FocusableInTouchMode { get; set; }
		public virtual bool Selected { get; set; }
		public virtual bool Activated { get; set; }
		/// <summary>
		/// Pressed and Selected are plain properties here, so changing them does not refresh the
		/// drawable state as Android's setters do.
		/// </summary>
		public virtual bool Pressed { get; set; }
		public bool HapticFeedbackEnabled { get; set; } = true;
		public bool SoundEffectsEnabled { get; set; } = true;
		public bool SaveEnabled { get; set; } = true;
		public virtual float Alpha { get; set; } = 1f;
		/// <summary>
		/// Setting translation, scale, rotation or alpha does not invalidate the view here, unlike
		/// Android.
		/// </summary>
		public float TranslationX { get; set; }
		public float TranslationY { get; set; }
		public float TranslationZ { get; set; }
		public float ScaleX { get; set; } = 1f;
		public float ScaleY { get; set; } = 1f;
		public float Rotation { get; set; }
		public float PivotX { get; set; }
		public float PivotY { get; set; }
		public float Elevation { get; set; }
		public string ContentDescription { get; set; }
		public virtual LayoutDirection LayoutDirection { get; set; }
		public virtual TextDirection TextDirection { get; set; }
		public TextAlignment TextAlignment { get; set; }
		public ViewOutlineProvider OutlineProvider { get; set; } = ViewOutlineProvider.Background;
		public bool ClipToOutline { get; set; }
		public TouchDelegate TouchDelegate { get; set; }
		public float GetX() => X;
		public float GetY() => Y;
		public int MinimumHeight { get; set; }
		public int MinimumWidth { get; set; }
		public LayerType LayerType { get; private set; }
		public bool IsLaidOut { get; private set; }
		public virtual bool NestedScrollingEnabled { get; set; }
		public Animations.Animation Animation { get; private set; }
		public virtual int SystemUiVisibility { get; set; }

		public virtual ViewGroup.LayoutParams LayoutParameters
		{
			get => _layoutParameters;
			set
			{
				_layoutParameters = value;
				RequestLayout();
			}
		}

		public Drawable Background
		{
			get => _background;
			set
			{
				_background = value;
				Invalidate();
			}
		}

		public void SetBackground(Drawable background) => Background = background;
		public void SetBackgroundDrawable(Drawable background) => Background = background;
		public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
		public virtual void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Resources.GetDrawable(resid, Context?.Theme);
		public ColorStateList BackgroundTintList { get; set; }

		public int PaddingLeft { get; private set; }
		public int PaddingTop { get; private set; }
		public int PaddingRight { get; private set; }
		public int PaddingBottom { get; private set; }
		public int PaddingStart => LayoutDirection == LayoutDirection.Rtl ? PaddingRight : PaddingLeft;
		public int PaddingEnd => LayoutDirection == LayoutDirection.Rtl ? PaddingLeft : PaddingRight;

		public virtual void SetPadding(int left, int top, int right, int bottom)
		{
			PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom;
			RequestLayout();
		}

		public virtual void SetPaddingRelative(int start, int top, int end, int bottom)
			=> SetPadding(LayoutDirection == LayoutDirection.Rtl ? end : start, top, LayoutDirection == LayoutDirection.Rtl ? start : end, bottom);

		// Frame.
		public int Left { get; private set; }
		public int Top { get; private set; }
		public int Right { get; private set; }
		public int Bottom { get; private set; }
		public int Width => Right - Left;
		public int Height => Bottom - Top;
		public float X { get => Left + TranslationX; set => TranslationX = value - Left; }
		public float Y { get => Top + TranslationY; set => TranslationY = value - Top; }
		public int MeasuredWidth { get; private set; }
		public int MeasuredHeight { get; private set; }
		public int ScrollX { get; set; }
		public int ScrollY { get; set; }

		public virtual void ScrollTo(int x, int y)
		{
			if (x == ScrollX && y == ScrollY) return;
			var oldX = ScrollX;
			var oldY = ScrollY;
			ScrollX = x;
			ScrollY = y;
			OnScrollChanged(x, y, oldX, oldY);
			ScrollChange?.Invoke(this, new ScrollChangeEventArgs(this, x, y, oldX, oldY));
			Invalidate();
		}

		public virtual void ScrollBy(int x, int y) => ScrollTo(ScrollX + x, ScrollY + y);

		protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt) { }

		public virtual bool CanScrollVertically(int direction) => false;
		public virtual bool CanScrollHorizontally(int direction) => false;

		public void Measure(int widthMeasureSpec, int heightMeasureSpec)
		{
			// Android throws IllegalStateException when OnMeasure does not call
			// SetMeasuredDimension. This stub keeps the previous measured size instead.
			OnMeasure(widthMeasureSpec, heightMeasureSpec);
			_layoutRequested = false;
		}

		protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
			=> SetMeasuredDimension(GetDefaultSize(SuggestedMinimumWidth, widthMeasureSpec), GetDefaultSize(SuggestedMinimumHeight, heightMeasureSpec));

		protected int SuggestedMinimumWidth => Math.Max(MinimumWidth, Background?.MinimumWidth ?? 0);
		protected int SuggestedMinimumHeight => Math.Max(MinimumHeight, Background?.MinimumHeight ?? 0);

		protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
		{
			MeasuredWidth = measuredWidth;
			MeasuredHeight = measuredHeight;
		}

		public static int GetDefaultSize(int size, int measureSpec) => MeasureSpec.GetMode(measureSpec) switch
		{
			MeasureSpecMode.Unspecified => size,
			_ => MeasureSpec.GetSize(measureSpec)
		};

		public static int ResolveSize(int size, int measureSpec) => MeasureSpec.GetMode(measureSpec) switch
		{
			MeasureSpecMode.AtMost => Math.Min(size, MeasureSpec.GetSize(measureSpec)),
			MeasureSpecMode.Exactly => MeasureSpec.GetSize(measureSpec),
			_ => size
		};

		public void Layout(int l, int t, int r, int b)
		{
			var oldL = Left; var oldT = Top; var oldR = Right; var oldB = Bottom;
			var changed = l != oldL || t != oldT || r != oldR || b != oldB;
			Left = l; Top = t; Right = r; Bottom = b;
			if (r - l != oldR - oldL || b - t != oldB - oldT) OnSizeChanged(r - l, b - t, oldR - oldL, oldB - oldT);
			// OnLayout and the layout-change listeners run on every call, even when the frame is
			// unchanged and no layout was requested. Android skips them in that case.
			OnLayout(changed, l, t, r, b);
			IsLaidOut = true;
			_layoutRequested = false;
			foreach (var listener in _layoutChangeListeners.ToList()) listener.OnLayoutChange(this, l, t, r, b, oldL, oldT, oldR, oldB);
			LayoutChange?.Invoke(this, new LayoutChangeEventArgs(l, t, r, b, oldL, oldT, oldR, oldB));
		}

		protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
		protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }

		public bool IsLayoutRequested => _layoutRequested;

		public virtual void RequestLayout()
		{
			_layoutRequested = true;
			Parent?.RequestLayout();
		}

		public void ForceLayout() => _layoutRequested = true;

		/// <summary>
		/// Android passes the damage up to the root and schedules a traversal. Here only this
		/// view's IsDirty is set, and nothing is redrawn until the host calls
		/// Window.PerformTraversal.
		/// </summary>
		public virtual void Invalidate() => IsDirty = true;
		public void Invalidate(Rect dirty) => Invalidate();
		public void PostInvalidate() => Post(Invalidate);
		public void PostInvalidateOnAnimation() => Post(Invalidate);
		public bool IsDirty { get; private set; }
		public void InvalidateDrawable(Drawable drawable) => Invalidate();
		public void ScheduleDrawable(Drawable who, Java.Lang.IRunnable what, long when) => Handler.PostDelayed(what, Math.Max(0, when - SystemClock.UptimeMillis()));
		public void UnscheduleDrawable(Drawable who, Java.Lang.IRunnable what) => Handler.RemoveCallbacks(what);

		public virtual void Draw(Canvas canvas)
		{
			// The background is drawn without first setting its bounds to the view's size, and no
			// foreground or scrollbars are drawn, unlike Android.
			Background?.Draw(canvas);
			OnDraw(canvas);
			DispatchDraw(canvas);
			IsDirty = false;
		}

		protected virtual void OnDraw(Canvas canvas) { }
		protected virtual void DispatchDraw(Canvas canvas) { }

		public int[] GetDrawableState() => DrawableState;
		public int[] DrawableState
		{
			get
			{
				// Activated, window focus and the other states Android adds are left out; only
				// enabled, pressed, selected and focused can appear.
				var states = new List<int>();
				if (Enabled) states.Add(Android.Resource.Attribute.StateEnabled);
				if (Pressed) states.Add(Android.Resource.Attribute.StatePressed);
				if (Selected) states.Add(Android.Resource.Attribute.StateSelected);
				if (IsFocused) states.Add(Android.Resource.Attribute.StateFocused);
				return states.ToArray();
			}
		}

		public virtual void RefreshDrawableState() => DrawableStateChanged();
		protected virtual void DrawableStateChanged() { }

		// Window attachment.
		public bool IsAttachedToWindow { get; private set; }
		public IBinder WindowToken => IsAttachedToWindow ? AttachedWindowToken : null;
		internal IBinder AttachedWindowToken { get; set; }

		internal virtual void DispatchAttachedToWindow(IBinder token)
		{
			if (IsAttachedToWindow) return;
			AttachedWindowToken = token;
			IsAttachedToWindow = true;
			OnAttachedToWindow();
			foreach (var l in _attachStateListeners.ToList()) l.OnViewAttachedToWindow(this);
			ViewAttachedToWindow?.Invoke(this, new ViewAttachedToWindowEventArgs(this));
		}

		internal virtual void DispatchDetachedFromWindow()
		{
			if (!IsAttachedToWindow) return;
			OnDetachedFromWindow();
			IsAttachedToWindow = false;
			AttachedWindowToken = null;
			foreach (var l in _attachStateListeners.ToList()) l.OnViewDetachedFromWindow(this);
			ViewDetachedFromWindow?.Invoke(this, new ViewDetachedFromWindowEventArgs(this));
		}

		protected virtual void OnAttachedToWindow() { }
		protected virtual void OnDetachedFromWindow() { }
		protected internal virtual void OnFinishInflate() { }
		protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility) { }
		protected virtual IParcelable OnSaveInstanceState() => null;
		protected virtual void OnRestoreInstanceState(IParcelable state) { }

		public void AddOnAttachStateChangeListener(IOnAttachStateChangeListener listener) => _attachStateListeners.Add(listener);
		public void RemoveOnAttachStateChangeListener(IOnAttachStateChangeListener listener) => _attachStateListeners.Remove(listener);
		public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;
		public event EventHandler<ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow;

		public ViewTreeObserver ViewTreeObserver
		{
			get
			{
				var root = RootView;
				// The observer is cached on whatever is the root at the time of the call.
				// Listeners added before the view joins a parent therefore stay on the old root's
				// observer. Android merges a detached view's observer into the tree's observer
				// when the view attaches.
				return root._ownObserver ??= new ViewTreeObserver();
			}
		}

		// Focus.
		public bool IsFocused => _focused;
		public virtual bool HasFocus => _focused;

		public bool RequestFocus() => RequestFocus(FocusSearchDirection.Down);

		public virtual bool RequestFocus(FocusSearchDirection direction)
		{
			// A group that is not itself focusable returns false here rather than passing focus to
			// a descendant as Android's ViewGroup does. Touch mode is not considered: either
			// focusable flag is enough.
			if (!(Focusable || FocusableInTouchMode) || Visibility != ViewStates.Visible || !Enabled) return false;
			if (_focused) return true;
			(RootView.FindFocus())?.SetFocused(false);
			SetFocused(true);
			return true;
		}

		public virtual void ClearFocus() => SetFocused(false);

		internal void SetFocused(bool focused)
		{
			if (_focused == focused) return;
			_focused = focused;
			OnFocusChanged(focused, FocusSearchDirection.Forward, null);
			_focusChangeListener?.OnFocusChange(this, focused);
			FocusChange?.Invoke(this, new FocusChangeEventArgs(focused));
		}

		protected virtual void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect) { }

		public virtual View FindFocus() => _focused ? this : null;

		/// <summary>The next focusable view in the tree after this one (Forward/Down) or before it (Backward/Up).</summary>
		public View FocusSearch(FocusSearchDirection direction)
		{
			var all = new List<View>();
			void Walk(View v)
			{
				if (v.Visibility != ViewStates.Visible) return;
				all.Add(v);
				if (v is ViewGroup g) for (var i = 0; i < g.ChildCount; i++) Walk(g.GetChildAt(i));
			}
			Walk(RootView);
			var index = all.IndexOf(this);
			// Direction means order in a depth-first walk of visible views, not geometry as on
			// Android: Left and Up go backward, Right and Down go forward. A view missing from the
			// walk (index -1) searches forward from the first view.
			var backward = direction == FocusSearchDirection.Backward || direction == FocusSearchDirection.Up || direction == FocusSearchDirection.Left;
			var candidates = backward ? all.Take(Math.Max(0, index)).Reverse() : all.Skip(index + 1);
			return candidates.FirstOrDefault(v => (v.Focusable || v.FocusableInTouchMode) && v.Enabled);
		}

		// Listeners and events.
		private EventHandler _click;
		private EventHandler<LongClickEventArgs> _longClick;

		/// <summary>Like SetOnClickListener: adding a handler makes the view clickable.</summary>
		public event EventHandler Click
		{
			add { _click += value; Clickable = true; }
			remove { _click -= value; }
		}

		public event EventHandler<LongClickEventArgs> LongClick
		{
			add { _longClick += value; LongClickable = true; }
			remove { _longClick -= value; }
		}
		public event EventHandler<TouchEventArgs> Touch;
		public event EventHandler<FocusChangeEventArgs> FocusChange;
		public event EventHandler<LayoutChangeEventArgs> LayoutChange;
		public event EventHandler<ScrollChangeEventArgs> ScrollChange;
		public event EventHandler<SystemUiVisibilityChangeEventArgs> SystemUiVisibilityChange;
		public event EventHandler<KeyEventArgs> KeyPress;

		public void SetOnClickListener(IOnClickListener l)
		{
			_clickListener = l;
			if (l != null) Clickable = true;
		}

		public void SetOnLongClickListener(IOnLongClickListener l)
		{
			_longClickListener = l;
			if (l != null) LongClickable = true;
		}

		public void SetOnTouchListener(IOnTouchListener l) => _touchListener = l;
		public IOnFocusChangeListener OnFocusChangeListener { get => _focusChangeListener; set => _focusChangeListener = value; }
		public void SetOnFocusChangeListener(IOnFocusChangeListener l) => _focusChangeListener = l;
		public void AddOnLayoutChangeListener(IOnLayoutChangeListener listener) => _layoutChangeListeners.Add(listener);
		public void RemoveOnLayoutChangeListener(IOnLayoutChangeListener listener) => _layoutChangeListeners.Remove(listener);
		public virtual bool HasOnClickListeners => _clickListener != null || _click != null;

		/// <summary>Calls the click listener and the Click handlers; returns whether any was there.</summary>
		public virtual bool PerformClick()
		{
			var handled = false;
			if (_clickListener != null) { _clickListener.OnClick(this); handled = true; }
			if (_click != null) { _click(this, EventArgs.Empty); handled = true; }
			return handled;
		}

		public virtual bool PerformLongClick()
		{
			var handled = _longClickListener?.OnLongClick(this) ?? false;
			if (_longClick != null)
			{
				var args = new LongClickEventArgs(true);
				_longClick(this, args);
				handled |= args.Handled;
			}
			return handled;
		}

		public bool PerformHapticFeedback(FeedbackConstants feedbackConstant) => HapticFeedbackEnabled;

		internal void RaiseSystemUiVisibilityChange(int visibility)
			=> SystemUiVisibilityChange?.Invoke(this, new SystemUiVisibilityChangeEventArgs(visibility));

		public virtual bool DispatchKeyEvent(KeyEvent e)
		{
			// Only this view's KeyPress handlers see the key. A ViewGroup does not pass it to its
			// focused child and no OnKeyDown runs, unlike Android.
			if (KeyPress == null) return false;
			var args = new KeyEventArgs(true, e.KeyCode, e);
			KeyPress(this, args);
			return args.Handled;
		}

		/// <summary>Touch listener and Touch handlers first, then OnTouchEvent.</summary>
		public virtual bool DispatchTouchEvent(MotionEvent e)
		{
			if (Enabled && _touchListener != null && _touchListener.OnTouch(this, e)) return true;
			if (Enabled && Touch != null)
			{
				var args = new TouchEventArgs(true, e);
				Touch(this, args);
				if (args.Handled) return true;
			}
			return OnTouchEvent(e);
		}

		/// <summary>A clickable, enabled view clicks on Up after Down.</summary>
		public virtual bool OnTouchEvent(MotionEvent e)
		{
			if (TouchDelegate != null && TouchDelegate.OnTouchEvent(e)) return true;
			if (!(Clickable || LongClickable)) return false;
			if (!Enabled) return true;
			// Move is ignored, so an Up after a Down clicks even if the finger left the view, and
			// no long press is ever detected. The click also runs at once instead of being posted
			// as on Android.
			switch (e.ActionMasked)
			{
				case MotionEventActions.Down:
					Pressed = true;
					break;
				case MotionEventActions.Up:
					if (Pressed) PerformClick();
					Pressed = false;
					break;
				case MotionEventActions.Cancel:
					Pressed = false;
					break;
			}
			return true;
		}

		// Finding views.
		public T FindViewById<T>(int id) where T : View => FindViewTraversal(id) as T;
		public View FindViewById(int id) => FindViewTraversal(id);

		public T RequireViewById<T>(int id) where T : View
			=> FindViewById<T>(id) ?? throw new Java.Lang.IllegalArgumentException("ID does not reference a View inside this View");

		protected internal virtual View FindViewTraversal(int id) => id == Id ? this : null;

		public View FindViewWithTag(Java.Lang.Object tag) => FindViewWithTagTraversal(tag);
		protected internal virtual View FindViewWithTagTraversal(Java.Lang.Object tag) => Equals(Tag, tag) ? this : null;

		// Thread and animation.
		public Handler Handler => new Handler(Looper.MainLooper);

		/// <summary>
		/// Handler is a new main-looper handler on each call and is never null, even while the view
		/// is detached. Android returns null then, and a detached view's Post waits until the view
		/// attaches. Here the action runs on the looper straight away.
		/// </summary>
		public bool Post(Action action) => Handler.Post(action);
		public bool Post(Java.Lang.IRunnable action) => Handler.Post(action);
		public bool PostDelayed(Action action, long delayMillis) => Handler.PostDelayed(action, delayMillis);
		public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis) => Handler.PostDelayed(action, delayMillis);
		public void PostOnAnimation(Action action) => Handler.Post(action);
		public bool RemoveCallbacks(Action action)
		{
			Handler.RemoveCallbacks(action);
			return true;
		}
		public bool RemoveCallbacks(Java.Lang.IRunnable action)
		{
			Handler.RemoveCallbacks(action);
			return true;
		}

		public ViewPropertyAnimator Animate() => _animator ??= new ViewPropertyAnimator(this);
		private ViewPropertyAnimator _animator;

		public void StartAnimation(Animations.Animation animation)
		{
			Animation = animation;
			animation.Start(this);
		}

		public void ClearAnimation()
		{
			Animation?.Cancel();
			Animation = null;
		}

		public void SetLayerType(LayerType layerType, Paint paint) => LayerType = layerType;

		// Geometry.
		public void GetLocationInWindow(int[] outLocation)
		{
			int x = 0, y = 0;
			for (View v = this; v != null; v = v.Parent as View)
			{
				x += v.Left + (int)v.TranslationX - (v == this ? 0 : v.ScrollX);
				y += v.Top + (int)v.TranslationY - (v == this ? 0 : v.ScrollY);
			}
			outLocation[0] = x;
			outLocation[1] = y;
		}

		public void GetLocationOnScreen(int[] outLocation) => GetLocationInWindow(outLocation);

		public bool GetGlobalVisibleRect(Rect r)
		{
			var location = new int[2];
			GetLocationInWindow(location);
			// The rectangle is not clipped by ancestors, so a view scrolled out of its parent
			// still returns true, unlike Android.
			r.Set(location[0], location[1], location[0] + Width, location[1] + Height);
			return IsShown && Width > 0 && Height > 0;
		}

		public bool GetLocalVisibleRect(Rect r)
		{
			r.Set(0, 0, Width, Height);
			return IsShown && Width > 0 && Height > 0;
		}

		public void GetHitRect(Rect outRect) => outRect.Set(Left, Top, Right, Bottom);
		public void GetDrawingRect(Rect outRect) => outRect.Set(ScrollX, ScrollY, ScrollX + Width, ScrollY + Height);

		// Nested scrolling (a view is its own, plain participant).
		public virtual bool StartNestedScroll(ScrollAxis axes) => NestedScrollingEnabled;
		public bool FitsSystemWindows { get; private set; }
		public void SetFitsSystemWindows(bool fitSystemWindows) => FitsSystemWindows = fitSystemWindows;
		public virtual void StopNestedScroll() { }
		public virtual bool HasNestedScrollingParent => false;
		public virtual bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow) => false;
		public virtual bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow) => false;
		public virtual bool DispatchNestedFling(float velocityX, float velocityY, bool consumed) => false;
		public virtual bool DispatchNestedPreFling(float velocityX, float velocityY) => false;

		public interface IOnClickListener : IJavaObject
		{
			void OnClick(View v);
		}

		public interface IOnLongClickListener : IJavaObject
		{
			bool OnLongClick(View v);
		}

		public interface IOnTouchListener : IJavaObject
		{
			bool OnTouch(View v, MotionEvent e);
		}

		public interface IOnFocusChangeListener : IJavaObject
		{
			void OnFocusChange(View v, bool hasFocus);
		}

		public interface IOnLayoutChangeListener : IJavaObject
		{
			void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom);
		}

		public interface IOnAttachStateChangeListener : IJavaObject
		{
			void OnViewAttachedToWindow(View attachedView);
			void OnViewDetachedFromWindow(View detachedView);
		}

		public class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs(bool handled) { Handled = handled; }
			public bool Handled { get; set; }
		}

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}

		public class FocusChangeEventArgs : EventArgs
		{
			public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
			public bool HasFocus { get; }
		}

		public class KeyEventArgs : EventArgs
		{
			public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
			public bool Handled { get; set; }
			public Keycode KeyCode { get; }
			public KeyEvent Event { get; }
		}

		public class LayoutChangeEventArgs : EventArgs
		{
			public LayoutChangeEventArgs(int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
			{
				Left = left; Top = top; Right = right; Bottom = bottom; OldLeft = oldLeft; OldTop = oldTop; OldRight = oldRight; OldBottom = oldBottom;
			}
			public int Left { get; }
			public int Top { get; }
			public int Right { get; }
			public int Bottom { get; }
			public int OldLeft { get; }
			public int OldTop { get; }
			public int OldRight { get; }
			public int OldBottom { get; }
		}

		public class ScrollChangeEventArgs : EventArgs
		{
			public ScrollChangeEventArgs(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY)
			{
				V = v; ScrollX = scrollX; ScrollY = scrollY; OldScrollX = oldScrollX; OldScrollY = oldScrollY;
			}
			public View V { get; }
			public int ScrollX { get; }
			public int ScrollY { get; }
			public int OldScrollX { get; }
			public int OldScrollY { get; }
		}

		public class SystemUiVisibilityChangeEventArgs : EventArgs
		{
			public SystemUiVisibilityChangeEventArgs(int visibility) { Visibility = (StatusBarVisibility)visibility; }
			public StatusBarVisibility Visibility { get; }
		}

		public class ViewAttachedToWindowEventArgs : EventArgs
		{
			public ViewAttachedToWindowEventArgs(View attachedView) { AttachedView = attachedView; }
			public View AttachedView { get; }
		}

		public class ViewDetachedFromWindowEventArgs : EventArgs
		{
			public ViewDetachedFromWindowEventArgs(View detachedView) { DetachedView = detachedView; }
			public View DetachedView { get; }
		}
	}

	[Flags]
	public enum StatusBarVisibility { Visible = 0, Hidden = 1 }

	/// <summary>A window token.</summary>
	public interface IBinder : IJavaObject
	{
	}

	public sealed class Binder : Java.Lang.Object, IBinder
	{
	}

	/// <summary>A view that holds children and lays them out.</summary>
	[Register("android/view/ViewGroup")]
	public abstract class ViewGroup : View, IViewParent, IViewManager
	{
		private readonly List<View> _children = new List<View>();
		private bool _disallowIntercept;
		private View _touchTarget;

		protected ViewGroup(Context context) : base(context) { }
		protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
		protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public int ChildCount => _children.Count;
		public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;
		public int IndexOfChild(View child) => _children.IndexOf(child);
		public bool ClipChildren { get; set; } = true;
		public bool ClipToPadding { get; set; } = true;
		public DescendantFocusability DescendantFocusability { get; set; }
		public Android.Animation.LayoutTransition LayoutTransition { get; set; }

		public virtual void AddView(View child) => AddView(child, -1);
		public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
		public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
		public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));

		public virtual void AddView(View child, int index, LayoutParams @params)
		{
			if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
			if (!CheckLayoutParams(@params)) @params = GenerateLayoutParams(@params);
			child.LayoutParameters = @params;
			if (index < 0 || index > _children.Count) _children.Add(child);
			else _children.Insert(index, child);
			child.Parent = this;
			OnViewAdded(child);
			if (IsAttachedToWindow) child.DispatchAttachedToWindow(AttachedWindowToken);
			RequestLayout();
			Invalidate();
		}

		public virtual void RemoveView(View view)
		{
			var index = _children.IndexOf(view);
			if (index >= 0) RemoveViewAt(index);
		}

		public virtual void RemoveViewAt(int index)
		{
			var child = _children[index];
			if (child.IsFocused || child.FindFocus() != null) child.FindFocus()?.ClearFocus();
			_children.RemoveAt(index);
			if (_touchTarget == child) _touchTarget = null;
			child.DispatchDetachedFromWindow();
			child.Parent = null;
			OnViewRemoved(child);
			RequestLayout();
			Invalidate();
		}

		public void RemoveViewInLayout(View view) => RemoveView(view);

		public virtual void RemoveViews(int start, int count)
		{
			for (var i = 0; i < count && start < _children.Count; i++) RemoveViewAt(start);
		}

		/// <summary>Moves the child to the end of the list, so it is drawn (and touched) above its siblings.</summary>
		public virtual void BringChildToFront(View child)
		{
			if (!_children.Remove(child)) return;
			_children.Add(child);
			RequestLayout();
			Invalidate();
		}

		public virtual void RemoveAllViews()
		{
			for (var i = _children.Count - 1; i >= 0; i--) RemoveViewAt(i);
		}

		public void RemoveAllViewsInLayout() => RemoveAllViews();

		public virtual void OnViewAdded(View child) { }
		public virtual void OnViewRemoved(View child) { }

		void IViewManager.UpdateViewLayout(View view, LayoutParams @params) => view.LayoutParameters = @params;

		protected virtual bool CheckLayoutParams(LayoutParams p) => p != null;
		internal LayoutParams GenerateDefaultLayoutParamsPublic() => GenerateDefaultLayoutParams();
		protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
		protected virtual LayoutParams GenerateLayoutParams(LayoutParams p) => new LayoutParams(p);
		/// <summary>
		/// Attributes yield MarginLayoutParams here, whereas Android's base ViewGroup yields plain
		/// LayoutParams.
		/// </summary>
		public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new MarginLayoutParams(Context, attrs);

		protected abstract override void OnLayout(bool changed, int l, int t, int r, int b);

		internal override void DispatchAttachedToWindow(IBinder token)
		{
			base.DispatchAttachedToWindow(token);
			foreach (var child in _children.ToList()) child.DispatchAttachedToWindow(token);
		}

		internal override void DispatchDetachedFromWindow()
		{
			foreach (var child in _children.ToList()) child.DispatchDetachedFromWindow();
			base.DispatchDetachedFromWindow();
		}

		protected override void DispatchDraw(Canvas canvas)
		{
			foreach (var child in _children.Where(c => c.Visibility == ViewStates.Visible).ToList())
			{
				canvas.Save();
				// Only position and translation are applied when drawing a child. ScaleX, ScaleY,
				// Rotation, Alpha and clipping to bounds are not, unlike Android.
				canvas.Translate(child.Left + child.TranslationX - ScrollX, child.Top + child.TranslationY - ScrollY);
				child.Draw(canvas);
				canvas.Restore();
			}
		}

		protected internal override View FindViewTraversal(int id)
		{
			if (id == Id) return this;
			foreach (var child in _children)
			{
				var found = child.FindViewTraversal(id);
				if (found != null) return found;
			}
			return null;
		}

		protected internal override View FindViewWithTagTraversal(Java.Lang.Object tag)
		{
			if (Equals(Tag, tag)) return this;
			foreach (var child in _children)
			{
				var found = child.FindViewWithTagTraversal(tag);
				if (found != null) return found;
			}
			return null;
		}

		public override View FindFocus()
		{
			if (IsFocused) return this;
			foreach (var child in _children)
			{
				var found = child.FindFocus();
				if (found != null) return found;
			}
			return null;
		}

		public override bool HasFocus => FindFocus() != null;

		public override void ClearFocus()
		{
			base.ClearFocus();
			foreach (var child in _children) child.ClearFocus();
		}

		// Touch: a child under the pointer gets the gesture unless OnInterceptTouchEvent takes it.
		public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

		public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
		{
			_disallowIntercept = disallowIntercept;
			Parent?.RequestDisallowInterceptTouchEvent(disallowIntercept);
		}

		public override bool DispatchTouchEvent(MotionEvent e)
		{
			var action = e.ActionMasked;
			if (action == MotionEventActions.Down)
			{
				_touchTarget = null;
				_disallowIntercept = false;
			}
			var intercepted = !_disallowIntercept && (action == MotionEventActions.Down || _touchTarget != null) && OnInterceptTouchEvent(e);
			if (intercepted && _touchTarget != null)
			{
				var cancel = MotionEvent.Obtain(e);
				cancel.Action = MotionEventActions.Cancel;
				DispatchToChild(_touchTarget, cancel);
				_touchTarget = null;
			}
			if (!intercepted)
			{
				if (action == MotionEventActions.Down)
				{
					for (var i = _children.Count - 1; i >= 0; i--)
					{
						var child = _children[i];
						if (child.Visibility != ViewStates.Visible) continue;
						var x = e.GetX() + ScrollX - child.Left - child.TranslationX;
						var y = e.GetY() + ScrollY - child.Top - child.TranslationY;
						// The hit test shifts the child's frame by translation only and ignores
						// scale and rotation. Every event other than Down, including a second
						// pointer's, goes to the single touch target; Android can split pointers
						// among children.
						if (x < 0 || y < 0 || x >= child.Width || y >= child.Height) continue;
						if (DispatchToChild(child, e))
						{
							_touchTarget = child;
							return true;
						}
					}
				}
				else if (_touchTarget != null)
				{
					var handled = DispatchToChild(_touchTarget, e);
					if (action == MotionEventActions.Up || action == MotionEventActions.Cancel) _touchTarget = null;
					return handled;
				}
			}
			return base.DispatchTouchEvent(e);
		}

		private bool DispatchToChild(View child, MotionEvent e)
		{
			var local = MotionEvent.Obtain(e);
			local.OffsetLocation(ScrollX - child.Left - child.TranslationX, ScrollY - child.Top - child.TranslationY);
			return child.DispatchTouchEvent(local);
		}

		// Measuring helpers for subclasses.
		protected void MeasureChild(View child, int parentWidthMeasureSpec, int parentHeightMeasureSpec)
		{
			var lp = child.LayoutParameters ?? GenerateDefaultLayoutParams();
			child.Measure(GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight, lp.Width),
				GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom, lp.Height));
		}

		protected void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
		{
			var lp = child.LayoutParameters ?? GenerateDefaultLayoutParams();
			var m = lp as MarginLayoutParams;
			child.Measure(GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight + (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0) + widthUsed, lp.Width),
				GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom + (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0) + heightUsed, lp.Height));
		}

		protected void MeasureChildren(int widthMeasureSpec, int heightMeasureSpec)
		{
			foreach (var child in _children.Where(c => c.Visibility != ViewStates.Gone)) MeasureChild(child, widthMeasureSpec, heightMeasureSpec);
		}

		public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
		{
			var specMode = MeasureSpec.GetMode(spec);
			var size = Math.Max(0, MeasureSpec.GetSize(spec) - padding);
			if (childDimension >= 0) return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
			// Under an Unspecified parent, a MatchParent or WrapContent child gets size 0 here.
			// Android passes the remaining size with Unspecified for apps targeting API 23 and
			// later.
			if (childDimension == LayoutParams.MatchParent)
				return specMode == MeasureSpecMode.Unspecified ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : MeasureSpec.MakeMeasureSpec(size, specMode);
			return specMode == MeasureSpecMode.Unspecified ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.AtMost);
		}

		[Register("android/view/ViewGroup$LayoutParams")]
		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int FillParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height) { Width = width; Height = height; }
			public LayoutParams(LayoutParams source) { Width = source.Width; Height = source.Height; }
			public LayoutParams(Context c, IAttributeSet attrs)
			{
				Width = ReadSize(c, attrs, "layout_width");
				Height = ReadSize(c, attrs, "layout_height");
			}

			public int Width { get; set; }
			public int Height { get; set; }

			private static int ReadSize(Context c, IAttributeSet attrs, string name)
			{
				var value = attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, name);
				value = Resources.Resolve(value, c?.Theme);
				// A missing layout_width or layout_height becomes WrapContent here, where Android
				// throws for a layout element that lacks them.
				return value switch
				{
					null => WrapContent,
					"match_parent" or "fill_parent" => MatchParent,
					"wrap_content" => WrapContent,
					_ => (int)Resources.ParseDimension(value, (c?.Resources ?? Resources.System).DisplayMetrics)
				};
			}
		}

		[Register("android/view/ViewGroup$MarginLayoutParams")]
		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height) { }
			public MarginLayoutParams(LayoutParams source) : base(source)
			{
				if (source is MarginLayoutParams m) SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
			}
			public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
			{
				int Read(string name, int current)
				{
					var v = Resources.Resolve(attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, name), c?.Theme);
					return v == null ? current : (int)Resources.ParseDimension(v, (c?.Resources ?? Resources.System).DisplayMetrics);
				}
				var all = Read("layout_margin", 0);
				var horizontal = Read("layout_marginHorizontal", all);
				var vertical = Read("layout_marginVertical", all);
				// Start and end margins are stored as left and right whatever the layout
				// direction, unlike Android, which resolves them by direction. marginStart
				// overrides marginLeft, which overrides marginHorizontal, which overrides
				// layout_margin.
				LeftMargin = Read("layout_marginStart", Read("layout_marginLeft", horizontal));
				RightMargin = Read("layout_marginEnd", Read("layout_marginRight", horizontal));
				TopMargin = Read("layout_marginTop", vertical);
				BottomMargin = Read("layout_marginBottom", vertical);
			}

			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }
			public int MarginStart { get => LeftMargin; set => LeftMargin = value; }
			public int MarginEnd { get => RightMargin; set => RightMargin = value; }

			public void SetMargins(int left, int top, int right, int bottom)
			{
				LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom;
			}
		}
	}

	public enum DescendantFocusability { BeforeDescendants = 131072, AfterDescendants = 262144, BlockDescendants = 393216 }

	public interface IViewManager : IJavaObject
	{
		void AddView(View view, ViewGroup.LayoutParams @params);
		void UpdateViewLayout(View view, ViewGroup.LayoutParams @params);
		void RemoveView(View view);
	}

	/// <summary>Listeners for the tree of one root; the window raises them when it lays out and draws.</summary>
	public sealed class ViewTreeObserver : Java.Lang.Object
	{
		private readonly List<IOnPreDrawListener> _preDraw = new List<IOnPreDrawListener>();
		private readonly List<IOnGlobalLayoutListener> _globalLayout = new List<IOnGlobalLayoutListener>();

		public bool IsAlive => true;

		public event EventHandler GlobalLayout;
		public event EventHandler<PreDrawEventArgs> PreDraw;

		public void AddOnPreDrawListener(IOnPreDrawListener listener) => _preDraw.Add(listener);
		public void RemoveOnPreDrawListener(IOnPreDrawListener listener) => _preDraw.Remove(listener);
		public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => _globalLayout.Add(listener);
		public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => _globalLayout.Remove(listener);
		public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener listener) => _globalLayout.Remove(listener);

		public void DispatchOnGlobalLayout()
		{
			foreach (var l in _globalLayout.ToList()) l.OnGlobalLayout();
			GlobalLayout?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>Returns false if a listener cancels this draw.</summary>
		public bool DispatchOnPreDraw()
		{
			var proceed = true;
			foreach (var l in _preDraw.ToList()) proceed &= l.OnPreDraw();
			if (PreDraw != null)
			{
				var args = new PreDrawEventArgs(true);
				PreDraw(this, args);
				proceed &= args.Handled;
			}
			return proceed;
		}

		public interface IOnPreDrawListener : IJavaObject
		{
			bool OnPreDraw();
		}

		public interface IOnGlobalLayoutListener : IJavaObject
		{
			void OnGlobalLayout();
		}

		public class PreDrawEventArgs : EventArgs
		{
			public PreDrawEventArgs(bool handled) { Handled = handled; }
			public bool Handled { get; set; }
		}
	}

	/// <summary>Animates view properties: the end values are set when the duration has passed on the main looper. As on
	/// Android, an animation whose properties are set starts on its own (posted to the looper) unless Start is called first.</summary>
	public sealed class ViewPropertyAnimator : Java.Lang.Object
	{
		private readonly View _view;
		private readonly List<Action> _setters = new List<Action>();
		private Action _startAction;
		private Action _endAction;
		private long _duration = 300;
		private long _startDelay;
		private Action _pending;

		internal ViewPropertyAnimator(View view) { _view = view; }

		private ViewPropertyAnimator Set(Action setter)
		{
			_setters.Add(setter);
			if (!_startPosted) _view.Post(() => { if (_startPosted) Start(); });
			_startPosted = true;
			return this;
		}
		private bool _startPosted;

		public ViewPropertyAnimator Alpha(float value) => Set(() => _view.Alpha = value);
		public ViewPropertyAnimator TranslationX(float value) => Set(() => _view.TranslationX = value);
		public ViewPropertyAnimator TranslationY(float value) => Set(() => _view.TranslationY = value);
		public ViewPropertyAnimator TranslationYBy(float value) => Set(() => _view.TranslationY += value);
		public ViewPropertyAnimator ScaleX(float value) => Set(() => _view.ScaleX = value);
		public ViewPropertyAnimator ScaleY(float value) => Set(() => _view.ScaleY = value);
		public ViewPropertyAnimator Rotation(float value) => Set(() => _view.Rotation = value);
		public ViewPropertyAnimator RotationBy(float value) => Set(() => _view.Rotation += value);
		public ViewPropertyAnimator X(float value) => Set(() => _view.X = value);
		public ViewPropertyAnimator Y(float value) => Set(() => _view.Y = value);
		public ViewPropertyAnimator SetDuration(long duration) { _duration = duration; return this; }
		public ViewPropertyAnimator SetStartDelay(long startDelay) { _startDelay = startDelay; return this; }
		public ViewPropertyAnimator SetInterpolator(Android.Animation.ITimeInterpolator interpolator) => this;
		public ViewPropertyAnimator SetListener(Android.Animation.Animator.IAnimatorListener listener) { _listener = listener; return this; }
		public ViewPropertyAnimator WithStartAction(Action action) { _startAction = action; return this; }
		public ViewPropertyAnimator WithEndAction(Action action) { _endAction = action; return this; }
		public ViewPropertyAnimator WithStartAction(Java.Lang.IRunnable action) { _startAction = action.Run; return this; }
		public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable action) { _endAction = action.Run; return this; }
		private Android.Animation.Animator.IAnimatorListener _listener;
		public long Duration => _duration;

		public void Start()
		{
			_startPosted = false;
			var setters = _setters.ToList();
			var start = _startAction;
			var end = _endAction;
			var listener = _listener;
			_setters.Clear();
			_startAction = _endAction = null;
			// This cancels the whole previous batch, so its end values are never set. On Android,
			// a new animation cancels only the running animations of the same properties.
			Cancel();
			Action finish = null;
			finish = () =>
			{
				if (_pending != finish) return;
				_pending = null;
				foreach (var set in setters) set();
				_view.Invalidate();
				listener?.OnAnimationEnd(null);
				end?.Invoke();
			};
			_pending = finish;
			_view.PostDelayed(() =>
			{
				start?.Invoke();
				listener?.OnAnimationStart(null);
				_view.PostDelayed(finish, _duration);
			}, _startDelay);
		}

		public void Cancel()
		{
			if (_pending == null) return;
			_pending = null;
			// Android also raises OnAnimationEnd after OnAnimationCancel; here only the cancel is
			// raised. Listeners receive null instead of an animator. Setters that are queued but
			// not yet started still run later.
			_listener?.OnAnimationCancel(null);
		}
	}

	/// <summary>Inflates layouts: a factory registered for the id, else the layout's XML file loaded through ResourceTable.</summary>
	public class LayoutInflater : Java.Lang.Object
	{
		// The platform's own list item layouts, which a device has beside the app's.
		private static readonly Dictionary<int, Func<LayoutInflater, ViewGroup, View>> _factories = new Dictionary<int, Func<LayoutInflater, ViewGroup, View>>
		{
			[Android.Resource.Layout.SimpleListItem1] = (inflater, _) => new Android.Widget.TextView(inflater.Context),
			[Android.Resource.Layout.SelectDialogSingleChoice] = (inflater, _) => new Android.Widget.CheckedTextView(inflater.Context),
		};

		public LayoutInflater(Context context) { Context = context; }

		public Context Context { get; }

		public static LayoutInflater From(Context context)
			=> context == null ? throw new ArgumentNullException(nameof(context)) : new LayoutInflater(context);

		/// <summary>Builds the layout with this id by code (takes precedence over a layout file).</summary>
		public static void RegisterLayout(int layoutId, Func<LayoutInflater, ViewGroup, View> factory)
		{
			lock (_factories) _factories[layoutId] = factory;
		}

		public LayoutInflater CloneInContext(Context newContext) => new LayoutInflater(newContext);

		public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			Func<LayoutInflater, ViewGroup, View> factory;
			lock (_factories) _factories.TryGetValue(resource, out factory);
			View view;
			if (factory != null)
			{
				// The factories for the platform list layouts return a bare widget with no
				// android:id/text1, unlike the platform layouts they replace.
				view = factory(this, root);
				if (view.LayoutParameters == null && root != null) view.LayoutParameters = root.GenerateDefaultLayoutParamsPublic();
			}
			else
			{
				if (!ResourceTable.TryGetName(resource, out var kind, out var name) || kind != "layout")
					throw new Resources.NotFoundException($"Resource ID #0x{resource:x} is not a layout");
				var file = ResourceTable.GetLayoutFile(name)
					?? throw new Resources.NotFoundException($"layout/{name}: no factory registered and no layout file loaded (ResourceTable.LoadFolder)");
				var document = System.Xml.Linq.XDocument.Load(file);
				if (document.Root.Name.LocalName == "merge")
				{
					if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
					LayoutXml.InflateChildren(this, document.Root, root);
					return root;
				}
				view = LayoutXml.CreateView(this, document.Root, root);
			}
			if (root != null && attachToRoot)
			{
				root.AddView(view);
				return root;
			}
			return view;
		}
	}

	public class InflateException : Java.Lang.RuntimeException
	{
		public InflateException(string message) : base(message) { }
		public InflateException(string message, Exception cause) : base(message, cause) { }
	}

	/// <summary>
	/// Builds views from layout XML: element names are views of the platform (TextView, android.widget.TextView),
	/// [Register] names or .NET full names (ignoring case); each view is made with its (Context, IAttributeSet) constructor.
	/// </summary>
	internal static class LayoutXml
	{
		private static readonly string[] _platformNamespaces =
		{
			"Android.Widget", "Android.Views", "Android.Webkit", "AndroidX.AppCompat.Widget", "AndroidX.ConstraintLayout.Widget",
			"AndroidX.RecyclerView.Widget", "AndroidX.CoordinatorLayout.Widget", "AndroidX.Core.Widget", "AndroidX.DrawerLayout.Widget",
			"AndroidX.ViewPager2.Widget", "AndroidX.Fragment.App"
		};

		public static Type ResolveType(string elementName)
		{
			if (!elementName.Contains('.'))
			{
				foreach (var ns in _platformNamespaces)
				{
					var t = typeof(View).Assembly.GetType(ns + "." + elementName);
					if (t != null) return t;
				}
			}
			var type = RegisterAttribute.FindType(elementName);
			// A qualified name that is not found falls back to the platform type with the same
			// simple name. So com.example.TextView inflates Android.Widget.TextView, where Android
			// would load the named class or fail.
			if (type == null && elementName.Contains('.'))
			{
				var simple = elementName.Substring(elementName.LastIndexOf('.') + 1);
				type = _platformNamespaces.Select(ns => typeof(View).Assembly.GetType(ns + "." + simple)).FirstOrDefault(t => t != null);
			}
			return type ?? throw new InflateException($"Binary XML: Error inflating class {elementName}");
		}

		private static XmlAttributeSet Attributes(System.Xml.Linq.XElement element)
			=> new XmlAttributeSet(element.Attributes().Where(a => !a.IsNamespaceDeclaration)
				.Select(a => (a.Name.NamespaceName.Length == 0 ? null : a.Name.NamespaceName, a.Name.LocalName, a.Value)));

		public static View CreateView(LayoutInflater inflater, System.Xml.Linq.XElement element, ViewGroup parent)
		{
			var attrs = Attributes(element);
			var name = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
			var type = ResolveType(name);
			var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) })
				?? throw new InflateException($"{type.FullName} has no (Context, IAttributeSet) constructor");
			View view;
			try
			{
				view = (View)ctor.Invoke(new object[] { inflater.Context, attrs });
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				throw new InflateException($"Binary XML: Error inflating class {name}", e.InnerException);
			}
			if (parent != null) view.LayoutParameters = parent.GenerateLayoutParams(attrs);
			if (view is ViewGroup group) InflateChildren(inflater, element, group);
			view.OnFinishInflate();
			return view;
		}

		public static void InflateChildren(LayoutInflater inflater, System.Xml.Linq.XElement element, ViewGroup parent)
		{
			foreach (var child in element.Elements())
			{
				switch (child.Name.LocalName)
				{
					case "include":
						var layout = (string)child.Attribute("layout");
						if (!ResourceTable.TryGetIdOfReference(layout, out var layoutId)) throw new InflateException("include: unknown layout " + layout);
						var included = inflater.Inflate(layoutId, parent, false);
						var idAttr = child.Attributes().FirstOrDefault(a => a.Name.LocalName == "id");
						if (idAttr != null && ResourceTable.TryGetIdOfReference(idAttr.Value, out var includeId)) included.Id = includeId;
						// Any one layout_ attribute replaces the included view's params here, and
						// a missing size becomes WrapContent. Android keeps the included layout's
						// own params when width or height is missing. The include's visibility is
						// not applied either.
						if (child.Attributes().Any(a => a.Name.LocalName.StartsWith("layout_", StringComparison.Ordinal)))
							included.LayoutParameters = parent.GenerateLayoutParams(Attributes(child));
						if (included != parent) parent.AddView(included);
						break;
					case "requestFocus":
						parent.RequestFocus();
						break;
					// A nested merge is flattened into the parent here, whereas Android rejects
					// merge anywhere but at the root.
					case "merge":
						InflateChildren(inflater, child, parent);
						break;
					default:
						parent.AddView(CreateView(inflater, child, parent));
						break;
				}
			}
		}
	}

	public enum WindowFeatures { NoTitle = 1, ActionBar = 8, ContentTransitions = 12 }

	public class WindowManagerLayoutParams : ViewGroup.LayoutParams
	{
		public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
		public WindowManagerFlags Flags { get; set; }
		public SoftInput SoftInputMode { get; set; }
		public float DimAmount { get; set; }
		public GravityFlags Gravity { get; set; }
		public int X { get; set; }
		public int Y { get; set; }
	}

	/// <summary>
	/// A window: a decor view holding the content; the host calls PerformTraversal to measure, lay out and draw it.
	/// </summary>
	public class Window : Java.Lang.Object
	{
		private readonly IBinder _token = new Binder();

		public Window(Context context)
		{
			Context = context;
			// The decor view itself carries Android.Resource.Id.Content and holds the content
			// directly. On Android, the content frame with that id sits inside the decor view.
			DecorView = new Android.Widget.FrameLayout(context) { Id = Android.Resource.Id.Content };
		}

		public Context Context { get; }
		public Android.Widget.FrameLayout DecorView { get; }
		public View CurrentFocus => DecorView.FindFocus();
		public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
		public Color StatusBarColor { get; private set; }
		public Color NavigationBarColor { get; private set; }
		public Android.Transitions.Transition ExitTransition { get; set; }
		public Android.Transitions.Transition EnterTransition { get; set; }
		public bool IsActive { get; private set; }

		public void SetContentView(View view)
		{
			DecorView.RemoveAllViews();
			DecorView.AddView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
		}

		public void SetContentView(int layoutResId) => SetContentView(LayoutInflater.From(Context).Inflate(layoutResId, DecorView, false));

		public T FindViewById<T>(int id) where T : View => DecorView.FindViewById<T>(id);

		/// <summary>Attaches the decor view (the activity does this when it resumes).</summary>
		public void Attach()
		{
			IsActive = true;
			DecorView.DispatchAttachedToWindow(_token);
		}

		public void Detach()
		{
			IsActive = false;
			DecorView.DispatchDetachedFromWindow();
		}

		/// <summary>Measures and lays out the decor view to the screen, then draws it on canvas if the pre-draw listeners allow.</summary>
		public bool PerformTraversal(Canvas canvas)
		{
			var metrics = Context.Resources.DisplayMetrics;
			// The decor view is always measured to the full screen. Attributes' size, gravity and
			// flags are recorded but never applied, unlike an Android window.
			DecorView.Measure(MeasureSpec.MakeMeasureSpec(metrics.WidthPixels, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(metrics.HeightPixels, MeasureSpecMode.Exactly));
			DecorView.Layout(0, 0, DecorView.MeasuredWidth, DecorView.MeasuredHeight);
			DecorView.ViewTreeObserver.DispatchOnGlobalLayout();
			if (!DecorView.ViewTreeObserver.DispatchOnPreDraw()) return false;
			if (canvas != null) DecorView.Draw(canvas);
			return true;
		}

		public void SetSoftInputMode(SoftInput mode) => Attributes.SoftInputMode = mode;
		public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
		public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
		public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
		public void SetDimAmount(float amount) => Attributes.DimAmount = amount;
		public void SetStatusBarColor(Color color) => StatusBarColor = color;
		public void SetNavigationBarColor(Color color) => NavigationBarColor = color;
		public void SetBackgroundDrawable(Drawable drawable) => DecorView.Background = drawable;
		public void SetBackgroundDrawableResource(int resId) => DecorView.SetBackgroundResource(resId);
		public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
		public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;
	}
}

namespace Android.Views.InputMethods
{
	public enum ImeAction { ImeNull = 0, Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7 }

	[Flags]
	public enum ImeFlags { NoExtractUi = 268435456, NoFullscreen = 33554432 }

	public enum ShowFlags { Implicit = 1, Forced = 2 }

	public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

	/// <summary>The soft keyboard: shown for a view, hidden for a window; the host reads IsShown and ServedView.</summary>
	public sealed class InputMethodManager : Java.Lang.Object
	{
		public bool IsShown { get; private set; }
		public View ServedView { get; private set; }
		public bool IsActive => IsShown;
		public bool IsAcceptingText => IsShown && ServedView is Android.Widget.EditText;

		public bool ShowSoftInput(View view, ShowFlags flags)
		{
			// The view is accepted without checking that it has focus. Android returns false for a
			// view that is not the one the input method serves.
			ServedView = view;
			IsShown = true;
			return true;
		}

		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
		{
			// The window token is ignored, so any shown keyboard is hidden, unlike Android, which
			// checks the token against the served view's window.
			if (!IsShown) return false;
			IsShown = false;
			ServedView = null;
			return true;
		}

		public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsShown = !IsShown;
	}
}

namespace Android.Views.Animations
{
	public interface IInterpolator : Android.Animation.ITimeInterpolator
	{
	}

	public class AccelerateDecelerateInterpolator : Java.Lang.Object, IInterpolator
	{
		public float GetInterpolation(float input) => (float)(Math.Cos((input + 1) * Math.PI) / 2.0 + 0.5);
	}

	/// <summary>A view animation: runs for its duration on the main looper and raises start and end.</summary>
	public class Animation : Java.Lang.Object
	{
		private Action _pending;

		public Animation() { }

		public int ResourceId { get; internal set; }
		public long Duration { get; set; } = 300;
		public long StartOffset { get; set; }
		public bool FillAfter { get; set; }
		public int RepeatCount { get; set; }
		public IInterpolator Interpolator { get; set; }
		public bool HasStarted { get; private set; }
		public bool HasEnded { get; private set; }

		public event EventHandler<AnimationStartEventArgs> AnimationStart;
		public event EventHandler<AnimationEndEventArgs> AnimationEnd;
		public event EventHandler<AnimationRepeatEventArgs> AnimationRepeat;
		private IAnimationListener _listener;

		public void SetAnimationListener(IAnimationListener listener) => _listener = listener;

		internal void Start(View view)
		{
			Cancel();
			HasStarted = false;
			HasEnded = false;
			Action end = null;
			end = () =>
			{
				if (_pending != end) return;
				_pending = null;
				HasEnded = true;
				_listener?.OnAnimationEnd(this);
				AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
				view.Invalidate();
			};
			_pending = end;
			view.PostDelayed(() =>
			{
				if (_pending != end) return;
				HasStarted = true;
				_listener?.OnAnimationStart(this);
				AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
				if (RepeatCount == -1) return;
				// Only start and end are raised. AnimationRepeat and OnAnimationRepeat never fire,
				// and no transformation, interpolator or FillAfter is applied to the view.
				view.PostDelayed(end, Duration * (RepeatCount + 1));
			}, StartOffset);
		}

		public void Cancel()
		{
			// Android's cancel raises the end callbacks for an animation that has started and not
			// ended. Here it only stops the pending end, so none of them are raised.
			_pending = null;
		}

		public interface IAnimationListener : IJavaObject
		{
			void OnAnimationStart(Animation animation);
			void OnAnimationEnd(Animation animation);
			void OnAnimationRepeat(Animation animation);
		}

		public class AnimationStartEventArgs : EventArgs
		{
			public AnimationStartEventArgs(Animation animation) { Animation = animation; }
			public Animation Animation { get; }
		}

		public class AnimationEndEventArgs : EventArgs
		{
			public AnimationEndEventArgs(Animation animation) { Animation = animation; }
			public Animation Animation { get; }
		}

		public class AnimationRepeatEventArgs : EventArgs
		{
			public AnimationRepeatEventArgs(Animation animation) { Animation = animation; }
			public Animation Animation { get; }
		}
	}

	public static class AnimationUtils
	{
		/// <summary>An animation for the resource id; its duration and offset come from the anim XML if loaded (android:duration, android:startOffset).</summary>
		public static Animation LoadAnimation(Context context, int id)
		{
			if (!ResourceTable.TryGetName(id, out var kind, out var name)) throw new Resources.NotFoundException($"Resource ID #0x{id:x}");
			// Neither the context nor the anim XML is read, so Duration stays 300 and StartOffset
			// 0 whatever the resource says. Android builds the animation its XML describes.
			return new Animation { ResourceId = id };
		}
	}
}
