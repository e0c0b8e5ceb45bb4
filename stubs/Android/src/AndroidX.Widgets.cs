// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.Core.View
{
	/// <summary>The child side of nested scrolling.</summary>
	public interface INestedScrollingChild : IJavaObject
	{
		/// <summary>
		/// Imitates AndroidX support widgets and helpers on top of the platform classes. A child's
		/// nested scroll goes through NestedScrollingChildHelper to the nearest accepting ancestor,
		/// such as CoordinatorLayout, which passes it to its children's behaviors. A toolbar
		/// navigation tap reaches the activity as the home item, where ActionBarDrawerToggle opens
		/// or closes the DrawerLayout. Builders record settings and apply them when the object is
		/// built, and pagers track the current page by index.
		/// </summary>
		bool NestedScrollingEnabled { get; set; }
		bool StartNestedScroll(ScrollAxis axes);
		void StopNestedScroll();
		bool HasNestedScrollingParent { get; }
		bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow);
		bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow);
		bool DispatchNestedFling(float velocityX, float velocityY, bool consumed);
		bool DispatchNestedPreFling(float velocityX, float velocityY);
	}

	public interface INestedScrollingParent : IJavaObject
	{
		bool OnStartNestedScroll(Android.Views.View child, Android.Views.View target, int axes);
		void OnNestedScroll(Android.Views.View target, int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed);
		void OnNestedPreScroll(Android.Views.View target, int dx, int dy, int[] consumed);
		bool OnNestedFling(Android.Views.View target, float velocityX, float velocityY, bool consumed);
		bool OnNestedPreFling(Android.Views.View target, float velocityX, float velocityY);
		void OnStopNestedScroll(Android.Views.View target);
	}

	/// <summary>Finds the nearest parent that accepts a nested scroll and passes the child's scrolls to it.</summary>
	public class NestedScrollingChildHelper : Java.Lang.Object
	{
		private readonly Android.Views.View _view;
		private INestedScrollingParent _parent;
		private Android.Views.View _parentChild;

		public NestedScrollingChildHelper(Android.Views.View view) { _view = view; }

		public bool NestedScrollingEnabled { get; set; }
		public bool HasNestedScrollingParent => _parent != null;

		/// <summary>
		/// Once an ancestor accepts, nothing more is called on it, unlike AndroidX, which follows
		/// an accepted start with OnNestedScrollAccepted.
		/// </summary>
		public bool StartNestedScroll(int axes)
		{
			if (HasNestedScrollingParent) return true;
			if (!NestedScrollingEnabled) return false;
			var child = _view;
			for (var p = _view.Parent; p != null; p = p.Parent)
			{
				if (p is INestedScrollingParent parent && parent.OnStartNestedScroll(child, _view, axes))
				{
					_parent = parent;
					_parentChild = child;
					return true;
				}
				if (p is Android.Views.View v) child = v;
			}
			return false;
		}

		public void StopNestedScroll()
		{
			_parent?.OnStopNestedScroll(_view);
			_parent = null;
			_parentChild = null;
		}

		/// <summary>
		/// Neither this method nor DispatchNestedPreScroll writes offsetInWindow, unlike AndroidX,
		/// which fills it with how far the view moved in its window during the parent's scroll.
		/// </summary>
		public bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow)
		{
			if (_parent == null || (dxConsumed == 0 && dyConsumed == 0 && dxUnconsumed == 0 && dyUnconsumed == 0)) return false;
			_parent.OnNestedScroll(_view, dxConsumed, dyConsumed, dxUnconsumed, dyUnconsumed);
			return true;
		}

		public bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow)
		{
			if (_parent == null || (dx == 0 && dy == 0)) return false;
			consumed ??= new int[2];
			consumed[0] = consumed[1] = 0;
			_parent.OnNestedPreScroll(_view, dx, dy, consumed);
			return consumed[0] != 0 || consumed[1] != 0;
		}

		public bool DispatchNestedFling(float velocityX, float velocityY, bool consumed) => _parent?.OnNestedFling(_view, velocityX, velocityY, consumed) ?? false;
		public bool DispatchNestedPreFling(float velocityX, float velocityY) => _parent?.OnNestedPreFling(_view, velocityX, velocityY) ?? false;
	}

	public static class GravityCompat
	{
		public const int Start = (int)GravityFlags.Start;
		public const int End = (int)GravityFlags.End;
		public const int RelativeLayoutDirection = (int)GravityFlags.RelativeLayoutDirection;
	}

	public static class ViewCompat
	{
		public static void SetElevation(Android.Views.View view, float elevation) => view.Elevation = elevation;
		public static float GetElevation(Android.Views.View view) => view.Elevation;
		public static void SetBackgroundTintList(Android.Views.View view, ColorStateList tintList) => view.BackgroundTintList = tintList;
		public static bool IsAttachedToWindow(Android.Views.View view) => view.IsAttachedToWindow;
		public static bool IsLaidOut(Android.Views.View view) => view.IsLaidOut;
		/// <summary>
		/// The body is empty, so the mode is dropped, unlike AndroidX, which sets the view's
		/// important-for-accessibility mode.
		/// </summary>
		public static void SetImportantForAccessibility(Android.Views.View view, int mode) { }
	}

	public static class ImageViewCompat
	{
		public static void SetImageTintList(ImageView view, ColorStateList tintList) => view.ImageTintList = tintList;
	}
}

namespace AndroidX.Core.Widget
{
	public static class TextViewCompat
	{
		public const int AutoSizeTextTypeNone = 0;
		public const int AutoSizeTextTypeUniform = 1;

		/// <summary>Keeps the text size within [min, max] (in the unit given), in steps.</summary>
		public static void SetAutoSizeTextTypeUniformWithConfiguration(TextView textView, int autoSizeMinTextSize, int autoSizeMaxTextSize, int autoSizeStepGranularity, int unit)
		{
			var metrics = textView.Resources.DisplayMetrics;
			var min = TypedValue.ApplyDimension((ComplexUnitType)unit, autoSizeMinTextSize, metrics);
			var max = TypedValue.ApplyDimension((ComplexUnitType)unit, autoSizeMaxTextSize, metrics);
			// Clamps the current size once and ignores the step granularity, unlike AndroidX,
			// which turns on uniform auto-sizing so the text is refitted to its bounds on each
			// layout.
			textView.TextSize = Math.Clamp(textView.TextSize, min, max);
		}

		public static void SetTextAppearance(TextView textView, int resId) => textView.SetTextAppearance(resId);
	}

	public static class ImageViewCompat
	{
		public static void SetImageTintList(ImageView view, ColorStateList tintList) => view.ImageTintList = tintList;
	}

	/// <summary>A vertical scroller that takes part in nested scrolling.</summary>
	[Register("androidx/core/widget/NestedScrollView")]
	public class NestedScrollView : ScrollView
	{
		public NestedScrollView(Context context) : base(context) { }
		public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public NestedScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected NestedScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}
}

namespace AndroidX.Core.Content
{
	public static class ContextCompat
	{
		public static Color GetColor(Context context, int id) => context.Resources.GetColor(id, context.Theme);
		public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id, context.Theme);
		public static ColorStateList GetColorStateList(Context context, int id) => context.Resources.GetColorStateList(id, context.Theme);
		public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
		/// <summary>
		/// The options bundle is dropped, unlike AndroidX, which passes it to StartActivity with
		/// the intent.
		/// </summary>
		public static void StartActivity(Context context, Intent intent, Bundle options) => context.StartActivity(intent);
	}

	/// <summary>Content URIs for the app's files: content://AUTHORITY/files/PATH, read back through the content resolver.</summary>
	public class FileProvider : Java.Lang.Object
	{
		/// <summary>
		/// Copies the file's bytes at call time, so later writes to the file are not seen and a
		/// missing file gives empty content. AndroidX instead maps the file through the provider's
		/// configured paths, rejects a file outside them, and opens the file only when the URI is
		/// read.
		/// </summary>
		public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
		{
			var bytes = System.IO.File.Exists(file.Path) ? System.IO.File.ReadAllBytes(file.Path) : Array.Empty<byte>();
			return context.ContentResolver.AddContent(authority + "/files", file.Name, null, bytes);
		}
	}
}

namespace AndroidX.Core.Text
{
	public static class HtmlCompat
	{
		public const int FromHtmlModeLegacy = 0;
		public const int FromHtmlModeCompact = 63;
		public const int FromHtmlSeparatorLineBreakParagraph = 1;

		/// <summary>Reads HTML into styled text (b, i, u, a, br, p, div, headings); other tags go to the tag handler.</summary>
		public static ISpanned FromHtml(string source, int flags, Android.Text.Html.IImageGetter imageGetter, Android.Text.Html.ITagHandler tagHandler)
			=> HtmlConverterAccess.Convert(source, imageGetter, tagHandler);

		/// <summary>
		/// Neither overload uses flags, unlike AndroidX, where FromHtmlModeCompact separates block
		/// elements with a single line break instead of a blank line.
		/// </summary>
		public static ISpanned FromHtml(string source, int flags) => FromHtml(source, flags, null, null);
	}
}

namespace AndroidX.Core.App
{
	public class NotificationCompat
	{
		public const int PriorityMin = -2;
		public const int PriorityLow = -1;
		public const int PriorityDefault = 0;
		public const int PriorityHigh = 1;
		public const int PriorityMax = 2;
		public const int VisibilityPublic = 1;
		public const int VisibilityPrivate = 0;
		public const int VisibilitySecret = -1;

		public abstract class Style : Java.Lang.Object
		{
			internal virtual void Apply(Notification notification) { }
		}

		/// <summary>
		/// Applies nothing, unlike AndroidX, which wraps custom content views in the standard
		/// notification header and actions.
		/// </summary>
		public class DecoratedCustomViewStyle : Style
		{
		}

		public class BigTextStyle : Style
		{
			private string _text;
			public BigTextStyle BigText(string cs) { _text = cs; return this; }
			internal override void Apply(Notification notification) => notification.BigText = _text;
		}

		/// <summary>Builds a notification from the values set.</summary>
		public class Builder : Java.Lang.Object
		{
			private readonly Notification _notification = new Notification();
			private Style _style;

			public Builder(Context context, string channelId) { _notification.ChannelId = channelId; }

			/// <summary>
			/// Priority and Visibility stay on the builder and never reach the built notification,
			/// unlike AndroidX, which sets both on it.
			/// </summary>
			public int Priority { get; private set; }
			public int Visibility { get; private set; }

			public Builder SetContentTitle(string title) { _notification.Title = title; return this; }
			public Builder SetContentText(string text) { _notification.Text = text; return this; }
			public Builder SetSmallIcon(int icon) { _notification.SmallIcon = icon; return this; }
			public Builder SetLargeIcon(Bitmap icon) { _notification.LargeIcon = icon; return this; }
			public Builder SetContentIntent(PendingIntent intent) { _notification.ContentIntent = intent; return this; }
			public Builder SetAutoCancel(bool autoCancel) { _notification.AutoCancel = autoCancel; return this; }
			public Builder SetPriority(int pri) { Priority = pri; return this; }
			public Builder SetVisibility(int visibility) { Visibility = visibility; return this; }
			public Builder SetGroup(string groupKey) { _notification.Group = groupKey; return this; }
			public Builder SetGroupSummary(bool isGroupSummary) { _notification.GroupSummary = isGroupSummary; return this; }
			public Builder SetSound(Android.Net.Uri sound) { _notification.Sound = sound; return this; }
			public Builder SetVibrate(long[] pattern) { _notification.Vibrate = pattern; return this; }
			public Builder SetStyle(Style style) { _style = style; return this; }
			public Builder SetCustomContentView(RemoteViews contentView) { _notification.ContentView = contentView; return this; }
			public Builder SetCustomBigContentView(RemoteViews contentView) { _notification.BigContentView = contentView; return this; }
			public Builder SetContent(RemoteViews views) { _notification.ContentView = views; return this; }
			public Builder AddAction(int icon, string title, PendingIntent intent) { _notification.Actions.Add((icon, title, intent)); return this; }
			/// <summary>
			/// SetColor and SetOnlyAlertOnce change nothing, unlike AndroidX, which stores the
			/// accent colour and the alert-once flag on the notification.
			/// </summary>
			public Builder SetColor(int argb) => this;
			public Builder SetOnlyAlertOnce(bool onlyAlertOnce) => this;
			public Builder SetWhen(long when) { _notification.When = when; return this; }

			/// <summary>
			/// Each call returns the same notification object, so a setter called after Build
			/// alters notifications already returned. AndroidX builds a new Notification on each
			/// call.
			/// </summary>
			public Notification Build()
			{
				_style?.Apply(_notification);
				return _notification;
			}
		}
	}

	public class NotificationManagerCompat : Java.Lang.Object
	{
		private readonly NotificationManager _manager;
		private NotificationManagerCompat(NotificationManager manager) { _manager = manager; }

		public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat((NotificationManager)context.GetSystemService(Context.NotificationService));

		public bool AreNotificationsEnabled() => _manager.AreNotificationsEnabled();
		public void Notify(int id, Notification notification) => _manager.Notify(id, notification);
		public void Notify(string tag, int id, Notification notification) => _manager.Notify(tag, id, notification);
		public void Cancel(int id) => _manager.Cancel(id);
		public void CancelAll() => _manager.CancelAll();
		public void CreateNotificationChannel(NotificationChannel channel) => _manager.CreateNotificationChannel(channel);
	}

	public static class ActivityCompat
	{
		public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
		public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => activity.ShouldShowRequestPermissionRationale(permission);
	}
}

namespace AndroidX.AppCompat.Widget
{
	[Register("androidx/appcompat/widget/AppCompatTextView")]
	public class AppCompatTextView : TextView
	{
		public AppCompatTextView(Context context) : base(context) { }
		public AppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public AppCompatTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected AppCompatTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	[Register("androidx/appcompat/widget/AppCompatEditText")]
	public class AppCompatEditText : EditText
	{
		public AppCompatEditText(Context context) : base(context) { }
		public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public AppCompatEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected AppCompatEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	[Register("androidx/appcompat/widget/AppCompatImageView")]
	public class AppCompatImageView : ImageView
	{
		public AppCompatImageView(Context context) : base(context) { }
		public AppCompatImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public AppCompatImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected AppCompatImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	[Register("androidx/appcompat/widget/AppCompatImageButton")]
	public class AppCompatImageButton : ImageButton
	{
		public AppCompatImageButton(Context context) : base(context) { }
		public AppCompatImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public AppCompatImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected AppCompatImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	[Register("androidx/appcompat/widget/AppCompatButton")]
	public class AppCompatButton : Button
	{
		public AppCompatButton(Context context) : base(context) { }
		public AppCompatButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public AppCompatButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected AppCompatButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	[Register("androidx/appcompat/widget/AppCompatCheckBox")]
	public class AppCompatCheckBox : CheckBox
	{
		public AppCompatCheckBox(Context context) : base(context) { }
		public AppCompatCheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public AppCompatCheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected AppCompatCheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	[Register("androidx/appcompat/widget/SwitchCompat")]
	public class SwitchCompat : CompoundButton
	{
		public SwitchCompat(Context context) : base(context) { }
		public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public SwitchCompat(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected SwitchCompat(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	/// <summary>A bar with a navigation button, a title and the views added to it.</summary>
	[Register("androidx/appcompat/widget/Toolbar")]
	public class Toolbar : ViewGroup
	{
		private IOnClickListener _navigationListener;

		public Toolbar(Context context) : base(context) { }
		public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>
		/// Title, Subtitle and TitleTextColor are only stored and no title view is added, unlike
		/// AndroidX, which shows them in text views in the bar.
		/// </summary>
		public string Title { get; set; }
		public string Subtitle { get; set; }
		public Drawable NavigationIcon { get; set; }
		public string NavigationContentDescription { get; set; }
		public IMenu Menu { get; } = new Menu();
		public void SetNavigationIcon(int resId) => NavigationIcon = resId == 0 ? null : Resources.GetDrawable(resId, Context?.Theme);

		/// <summary>
		/// A null listener hides the navigation button, and the button never shows NavigationIcon.
		/// In AndroidX, setting the listener never hides the button, and the icon decides whether
		/// the button is shown and what it displays.
		/// </summary>
		public void SetNavigationOnClickListener(IOnClickListener listener)
		{
			_navigationListener = listener;
			ShowNavigationButton(listener != null);
		}

		private ImageButton _navigationButton;

		/// <summary>The navigation button: an image button (id android.R.id.home) first in the bar; a tap is a navigation click.</summary>
		internal void ShowNavigationButton(bool show)
		{
			if (_navigationButton == null)
			{
				if (!show) return;
				_navigationButton = new ImageButton(Context) { Id = Android.Resource.Id.Home };
				_navigationButton.Click += (_, _) => PerformNavigationClick();
				AddView(_navigationButton, 0);
			}
			_navigationButton.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
		}
		public void SetTitleTextColor(Color color) => TitleTextColor = color;
		public Color TitleTextColor { get; private set; }
		public void SetContentInsetsAbsolute(int contentInsetLeft, int contentInsetRight) { ContentInsetStart = contentInsetLeft; ContentInsetEnd = contentInsetRight; }
		public int ContentInsetStart { get; set; }
		public int ContentInsetEnd { get; set; }

		public event EventHandler<NavigationClickEventArgs> NavigationClick;

		/// <summary>What a tap on the navigation button does.</summary>
		public void PerformNavigationClick()
		{
			_navigationListener?.OnClick(this);
			NavigationClick?.Invoke(this, new NavigationClickEventArgs(this));
		}

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			var height = 0;
			for (var i = 0; i < ChildCount; i++)
			{
				var child = GetChildAt(i);
				if (child.Visibility == ViewStates.Gone) continue;
				MeasureChild(child, widthMeasureSpec, heightMeasureSpec);
				height = Math.Max(height, child.MeasuredHeight);
			}
			SetMeasuredDimension(ResolveSize(SuggestedMinimumWidth, widthMeasureSpec), ResolveSize(Math.Max(height + PaddingTop + PaddingBottom, SuggestedMinimumHeight), heightMeasureSpec));
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			var start = PaddingLeft + ContentInsetStart;
			var end = r - l - PaddingRight - ContentInsetEnd;
			for (var i = 0; i < ChildCount; i++)
			{
				var child = GetChildAt(i);
				if (child.Visibility == ViewStates.Gone) continue;
				var gravity = (GravityFlags)((child.LayoutParameters as LayoutParams)?.Gravity ?? (int)GravityFlags.NoGravity);
				var y = (b - t - child.MeasuredHeight) / 2;
				if (((int)Android.Views.Gravity.GetAbsoluteGravity(gravity, LayoutDirection) & 7) == 5)
				{
					end -= child.MeasuredWidth;
					child.Layout(end, y, end + child.MeasuredWidth, y + child.MeasuredHeight);
				}
				else
				{
					child.Layout(start, y, start + child.MeasuredWidth, y + child.MeasuredHeight);
					start += child.MeasuredWidth;
				}
			}
		}

		public new class LayoutParams : AndroidX.AppCompat.App.ActionBar.LayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = (int)gravity; }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
		}

		public class NavigationClickEventArgs : EventArgs
		{
			public NavigationClickEventArgs(Android.Views.View view) { View = view; }
			public Android.Views.View View { get; }
		}
	}

	/// <summary>A popup menu anchored to a view: its items and a click listener.</summary>
	public class PopupMenu : Java.Lang.Object
	{
		public PopupMenu(Context context, Android.Views.View anchor) { Context = context; Anchor = anchor; }
		public PopupMenu(Context context, Android.Views.View anchor, GravityFlags gravity) : this(context, anchor) { Gravity = gravity; }

		public Context Context { get; }
		public Android.Views.View Anchor { get; }
		public GravityFlags Gravity { get; set; }
		public IMenu Menu { get; } = new Menu();
		public bool IsShowing { get; private set; }

		public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
		public event EventHandler<DismissEventArgs> DismissEvent;

		private LinearLayout _list;

		/// <summary>Off a device the menu's visible items are shown over the anchor's window (a child of its root) until dismissed; a tap is an item click.</summary>
		public void Show()
		{
			// Adds the rows as a plain child of the anchor's root view and ignores Gravity, unlike
			// AndroidX, which shows the items in a popup window placed against the anchor.
			IsShowing = true;
			_list = new LinearLayout(Context) { Orientation = Android.Widget.Orientation.Vertical };
			for (var i = 0; i < Menu.Size(); i++)
			{
				var item = Menu.GetItem(i);
				if (!item.IsVisible) continue;
				var row = new TextView(Context) { Text = item.TitleFormatted?.ToString() };
				row.Click += (_, _) => PerformItemClick(item);
				_list.AddView(row);
			}
			if (Anchor?.RootView is ViewGroup root) root.AddView(_list);
		}

		public void Dismiss()
		{
			if (!IsShowing) return;
			IsShowing = false;
			(_list?.Parent as ViewGroup)?.RemoveView(_list);
			DismissEvent?.Invoke(this, new DismissEventArgs(this));
		}

		/// <summary>What a tap on an item does: MenuItemClick, then dismiss.</summary>
		public bool PerformItemClick(IMenuItem item)
		{
			var args = new MenuItemClickEventArgs(true, item);
			MenuItemClick?.Invoke(this, args);
			Dismiss();
			return args.Handled;
		}

		public class MenuItemClickEventArgs : EventArgs
		{
			public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
			public bool Handled { get; set; }
			public IMenuItem Item { get; }
		}

		public class DismissEventArgs : EventArgs
		{
			public DismissEventArgs(PopupMenu menu) { Menu = menu; }
			public PopupMenu Menu { get; }
		}
	}
}

namespace AndroidX.AppCompat.Graphics.Drawable
{
	/// <summary>The drawer's hamburger/arrow icon: progress 0 is the bars, 1 the arrow.</summary>
	public class DrawerArrowDrawable : Android.Graphics.Drawables.Drawable
	{
		public DrawerArrowDrawable(Context context) { Context = context; }
		protected DrawerArrowDrawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Context Context { get; }
		public float Progress { get; set; }
		public Color Color { get; set; } = Color.White;
		public bool SpinEnabled { get; set; } = true;

		public override void Draw(Canvas canvas)
		{
			// Draws three bars whose right ends shorten by up to a third as Progress reaches 1,
			// and ignores SpinEnabled. AndroidX instead morphs the bars into an arrow and can
			// rotate it.
			var paint = new Paint { Color = Color, StrokeWidth = 2 };
			var w = Bounds.Width();
			var h = Bounds.Height();
			for (var i = 1; i <= 3; i++) canvas.DrawLine(Bounds.Left, Bounds.Top + h * i / 4f, Bounds.Left + w * (1 - Progress / 3f), Bounds.Top + h * i / 4f, paint);
		}
	}
}

namespace AndroidX.AppCompat.App
{
	public class ActionBar : Java.Lang.Object
	{
		internal ActionBar(Context themedContext) { ThemedContext = themedContext; }

		public Context ThemedContext { get; }
		public bool IsShowing { get; private set; } = true;
		/// <summary>
		/// Title, DisplayShowTitleEnabled, HomeButtonEnabled and CustomView are only stored and
		/// never passed to the toolbar, unlike AndroidX's toolbar action bar, which applies them to
		/// the bar.
		/// </summary>
		public string Title { get; set; }
		public bool DisplayShowTitleEnabled { get; private set; } = true;
		public bool DisplayHomeAsUpEnabled { get; private set; }
		public bool HomeButtonEnabled { get; private set; }
		public Android.Views.View CustomView { get; private set; }

		internal AndroidX.AppCompat.Widget.Toolbar Toolbar { get; init; }

		public void SetDisplayShowTitleEnabled(bool showTitle) => DisplayShowTitleEnabled = showTitle;

		public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
		{
			DisplayHomeAsUpEnabled = showHomeAsUp;
			Toolbar?.ShowNavigationButton(showHomeAsUp);
		}
		public void SetHomeButtonEnabled(bool enabled) => HomeButtonEnabled = enabled;
		public void SetCustomView(Android.Views.View view) => CustomView = view;
		/// <summary>
		/// Show and Hide only flip IsShowing and leave the toolbar view as it is, unlike AndroidX,
		/// which shows or hides the bar.
		/// </summary>
		public void Show() => IsShowing = true;
		public void Hide() => IsShowing = false;

		public class LayoutParams : ViewGroup.MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source)
			{
				if (source is LayoutParams a) Gravity = a.Gravity;
			}
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
			public int Gravity { get; set; }
		}
	}

	/// <summary>An activity with a support action bar (from a toolbar).</summary>
	public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
	{
		public AppCompatActivity() { }
		protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public ActionBar SupportActionBar { get; private set; }
		public AppCompatToolbarHolder SupportToolbar { get; } = new AppCompatToolbarHolder();

		/// <summary>
		/// As Android's toolbar action bar: the navigation button is the home item (android.R.id.home), shown while
		/// home-as-up is on; a tap goes to OnOptionsItemSelected, then to the fragments while none takes it.
		/// </summary>
		public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
		{
			SupportToolbar.Toolbar = toolbar;
			SupportActionBar = toolbar == null ? null : new ActionBar(this) { Toolbar = toolbar };
			toolbar?.SetNavigationOnClickListener(null);
			if (toolbar != null) toolbar.NavigationClick += (_, _) => DispatchOptionsItemSelected(new MenuItem(Android.Resource.Id.Home, null));
		}

		public bool DispatchOptionsItemSelected(IMenuItem item) =>
			OnOptionsItemSelected(item) || SupportFragmentManager.Fragments.Any(f => f.OnOptionsItemSelected(item));

		public sealed class AppCompatToolbarHolder
		{
			public AndroidX.AppCompat.Widget.Toolbar Toolbar { get; internal set; }
		}
	}

	public static class AppCompatDelegate
	{
		public const int ModeNightFollowSystem = -1;
		public const int ModeNightNo = 1;
		public const int ModeNightYes = 2;
		/// <summary>
		/// Only stores the mode, unlike AndroidX, which applies the new night mode to running
		/// activities and recreates them where needed.
		/// </summary>
		public static int DefaultNightMode { get; set; } = ModeNightFollowSystem;
	}

	/// <summary>Ties the toolbar's navigation icon to a drawer: a tap opens or closes it; the icon follows the drawer.</summary>
	public class ActionBarDrawerToggle : Java.Lang.Object, AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
	{
		private readonly Android.App.Activity _activity;
		private readonly AndroidX.DrawerLayout.Widget.DrawerLayout _drawerLayout;

		public ActionBarDrawerToggle(Android.App.Activity activity, AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes)
		{
			_activity = activity;
			_drawerLayout = drawerLayout;
			// The arrow drawable is never set as the toolbar's navigation icon, and the two
			// content-description resources are ignored. In AndroidX, SyncState installs the
			// indicator and its description on the bar.
			DrawerArrowDrawable = new AndroidX.AppCompat.Graphics.Drawable.DrawerArrowDrawable(activity);
			drawerLayout?.AddDrawerListener(this);
		}

		public bool DrawerIndicatorEnabled { get; set; } = true;
		public AndroidX.AppCompat.Graphics.Drawable.DrawerArrowDrawable DrawerArrowDrawable { get; set; }

		public void SyncState()
		{
			if (DrawerArrowDrawable != null) DrawerArrowDrawable.Progress = _drawerLayout?.IsDrawerOpen((int)GravityFlags.Start) == true ? 1 : 0;
		}

		public bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item?.ItemId != Android.Resource.Id.Home || !DrawerIndicatorEnabled) return false;
			if (_drawerLayout.IsDrawerOpen((int)GravityFlags.Start)) _drawerLayout.CloseDrawer((int)GravityFlags.Start);
			else _drawerLayout.OpenDrawer((int)GravityFlags.Start);
			return true;
		}

		public void OnDrawerSlide(Android.Views.View drawerView, float slideOffset)
		{
			if (DrawerArrowDrawable != null) DrawerArrowDrawable.Progress = slideOffset;
		}

		public void OnDrawerOpened(Android.Views.View drawerView) => OnDrawerSlide(drawerView, 1);
		public void OnDrawerClosed(Android.Views.View drawerView) => OnDrawerSlide(drawerView, 0);
		public void OnDrawerStateChanged(int newState) { }
	}

	/// <summary>A dialog with a title, a message, a list or a custom view, and up to three buttons.</summary>
	public class AlertDialog : AppCompatDialog
	{
		public const int ButtonPositive = -1;
		public const int ButtonNegative = -2;
		public const int ButtonNeutral = -3;

		private readonly Dictionary<int, (string text, EventHandler<DialogClickEventArgs> handler, IDialogInterfaceOnClickListener listener)> _buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>, IDialogInterfaceOnClickListener)>();

		protected internal AlertDialog(Context context) : base(context) { }

		public string Message { get; internal set; }
		public Android.Views.View CustomView { get; internal set; }
		public string[] Items { get; internal set; }
		public int CheckedItem { get; internal set; } = -1;
		internal EventHandler<DialogClickEventArgs> ItemHandler { get; set; }
		internal IDialogInterfaceOnClickListener ItemListener { get; set; }
		public ListView ListView { get; internal set; }

		internal void SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler, IDialogInterfaceOnClickListener listener) => _buttons[which] = (text, handler, listener);

		public string GetButtonText(int whichButton) => _buttons.TryGetValue(whichButton, out var b) ? b.text : null;

		/// <summary>What a tap on a button does: its handler, then dismiss.</summary>
		public void PerformButtonClick(int whichButton)
		{
			if (!_buttons.TryGetValue(whichButton, out var b)) return;
			b.handler?.Invoke(this, new DialogClickEventArgs(whichButton));
			b.listener?.OnClick(this, whichButton);
			Dismiss();
		}

		/// <summary>What a tap on a list item does.</summary>
		public void PerformItemClick(int which)
		{
			CheckedItem = which;
			ItemHandler?.Invoke(this, new DialogClickEventArgs(which));
			ItemListener?.OnClick(this, which);
		}

		public class Builder : Java.Lang.Object
		{
			private readonly List<Action<AlertDialog>> _steps = new List<Action<AlertDialog>>();

			public Builder(Context context) : this(context, 0) { }
			/// <summary>
			/// themeResId is ignored, so the dialog gets no theme of its own.
			/// </summary>
			public Builder(Context context, int themeResId) { Context = context; }

			public Context Context { get; }

			private Builder Step(Action<AlertDialog> step)
			{
				_steps.Add(step);
				return this;
			}

			public virtual Builder SetTitle(string title) => Step(d => d.SetTitle(title));
			public virtual Builder SetTitle(int titleId) => Step(d => d.SetTitle(d.Context.GetString(titleId)));
			public virtual Builder SetMessage(string message) => Step(d => d.Message = message);
			public virtual Builder SetMessage(Java.Lang.ICharSequence message) => Step(d => d.Message = message?.ToString());
			public virtual Builder SetView(Android.Views.View view) => Step(d => d.CustomView = view);
			public virtual Builder SetView(int layoutResId) => Step(d => d.CustomView = LayoutInflater.From(d.Context).Inflate(layoutResId, null, false));
			public virtual Builder SetCancelable(bool cancelable) => Step(d => d.SetCancelable(cancelable));
			public virtual Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(ButtonPositive, text, handler, null));
			public virtual Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) => Step(d => d.SetButton(ButtonPositive, text, null, listener));
			public virtual Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(ButtonNegative, text, handler, null));
			public virtual Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener) => Step(d => d.SetButton(ButtonNegative, text, null, listener));
			public virtual Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(ButtonNeutral, text, handler, null));
			/// <summary>
			/// Items set here are never shown, because Create builds a list only from the adapter
			/// overloads. A tap passed to PerformItemClick also leaves the dialog open, whereas
			/// AndroidX dismisses it after a plain item is chosen.
			/// </summary>
			public virtual Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) => Step(d => { d.Items = items; d.ItemHandler = handler; });
			public virtual Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) => Step(d => { d.Items = items; d.CheckedItem = checkedItem; d.ItemHandler = handler; });
			public virtual Builder SetSingleChoiceItems(IListAdapter adapter, int checkedItem, EventHandler<DialogClickEventArgs> handler)
				=> Step(d => { d.ListView = new ListView(d.Context) { Adapter = adapter, ChoiceMode = ChoiceMode.Single }; d.CheckedItem = checkedItem; d.ItemHandler = handler; d.ListView.ItemClick += (s, e) => d.PerformItemClick(e.Position); });
			public virtual Builder SetSingleChoiceItems(IListAdapter adapter, int checkedItem, IDialogInterfaceOnClickListener listener)
				=> Step(d => { d.ListView = new ListView(d.Context) { Adapter = adapter, ChoiceMode = ChoiceMode.Single }; d.CheckedItem = checkedItem; d.ItemListener = listener; d.ListView.ItemClick += (s, e) => d.PerformItemClick(e.Position); });
			public virtual Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => Step(d => d.SetOnDismissListener(listener));
			public virtual Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => Step(d => d.SetOnCancelListener(listener));

			public virtual AlertDialog Create()
			{
				var dialog = new AlertDialog(Context);
				foreach (var step in _steps) step(dialog);
				if (dialog.Message != null || dialog._buttons.Count > 0)
				{
					// The message, the custom view or list, then a button each (a tap runs PerformButtonClick).
					var content = new Android.Widget.LinearLayout(Context) { Orientation = Android.Widget.Orientation.Vertical };
					if (dialog.Message != null) content.AddView(new Android.Widget.TextView(Context) { Text = dialog.Message });
					if ((dialog.CustomView ?? dialog.ListView) is { } body) content.AddView(body);
					foreach (var which in new[] { ButtonNeutral, ButtonNegative, ButtonPositive }.Where(dialog._buttons.ContainsKey))
					{
						var button = new Android.Widget.Button(Context) { Text = dialog._buttons[which].text };
						button.Click += (_, _) => dialog.PerformButtonClick(which);
						content.AddView(button);
					}
					dialog.SetContentView(content);
				}
				else if (dialog.CustomView != null) dialog.SetContentView(dialog.CustomView);
				else if (dialog.ListView != null) dialog.SetContentView(dialog.ListView);
				return dialog;
			}

			public virtual AlertDialog Show()
			{
				var dialog = Create();
				dialog.Show();
				return dialog;
			}
		}
	}

	public class AppCompatDialog : Dialog
	{
		public AppCompatDialog(Context context) : base(context) { }
		public AppCompatDialog(Context context, int theme) : base(context, theme) { }
		protected AppCompatDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	public class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
	{
		public AppCompatDialogFragment() { }
		protected AppCompatDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public override Dialog OnCreateDialog(Bundle savedInstanceState) => new AppCompatDialog(RequireContext(), Theme);
	}
}

namespace AndroidX.ConstraintLayout.Widget
{
	/// <summary>
	/// Places children by their constraints to the parent or to siblings (start/end/top/bottom of parent or of an id);
	/// a child without constraints sits at the top-left.
	/// </summary>
	[Register("androidx/constraintlayout/widget/ConstraintLayout")]
	public class ConstraintLayout : ViewGroup
	{
		public ConstraintLayout(Context context) : base(context) { }
		public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected ConstraintLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

		public override void OnViewAdded(Android.Views.View child)
		{
			base.OnViewAdded(child);
			if (child is ConstraintHelper helper) helper.Owner = this;
		}

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			int width = 0, height = 0;
			for (var i = 0; i < ChildCount; i++)
			{
				var child = GetChildAt(i);
				if (child.Visibility == ViewStates.Gone) continue;
				var lp = child.LayoutParameters as LayoutParams;
				// A zero-size child with constraints on both sides is sized to the parent's inner
				// width minus its margins, even when it is anchored to siblings. AndroidX sizes it
				// to the space between its anchors.
				var w = lp != null && lp.Width == 0 && lp.HasHorizontalPair ? MeasureSpec.MakeMeasureSpec(Math.Max(0, MeasureSpec.GetSize(widthMeasureSpec) - PaddingLeft - PaddingRight - lp.LeftMargin - lp.RightMargin), MeasureSpecMode.Exactly)
					: GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight + (lp?.LeftMargin ?? 0) + (lp?.RightMargin ?? 0), lp?.Width ?? ViewGroup.LayoutParams.WrapContent);
				var h = lp != null && lp.Height == 0 && lp.HasVerticalPair ? MeasureSpec.MakeMeasureSpec(Math.Max(0, MeasureSpec.GetSize(heightMeasureSpec) - PaddingTop - PaddingBottom - lp.TopMargin - lp.BottomMargin), MeasureSpecMode.Exactly)
					: GetChildMeasureSpec(heightMeasureSpec, PaddingTop + PaddingBottom + (lp?.TopMargin ?? 0) + (lp?.BottomMargin ?? 0), lp?.Height ?? ViewGroup.LayoutParams.WrapContent);
				child.Measure(w, h);
				width = Math.Max(width, child.MeasuredWidth + (lp?.LeftMargin ?? 0) + (lp?.RightMargin ?? 0));
				height = Math.Max(height, child.MeasuredHeight + (lp?.TopMargin ?? 0) + (lp?.BottomMargin ?? 0));
			}
			SetMeasuredDimension(ResolveSize(Math.Max(width + PaddingLeft + PaddingRight, SuggestedMinimumWidth), widthMeasureSpec),
				ResolveSize(Math.Max(height + PaddingTop + PaddingBottom, SuggestedMinimumHeight), heightMeasureSpec));
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			var placed = new Dictionary<int, Rect>();
			var pending = Enumerable.Range(0, ChildCount).Select(GetChildAt).Where(c => c.Visibility != ViewStates.Gone).ToList();
			// Up to four passes are made. A child whose target sibling is not yet placed waits;
			// from the fourth pass on it is placed with only the edges that resolved. For example,
			// C anchored to B and B anchored to A place in passes one and two, whatever order they
			// were added in.
			for (var pass = 0; pass < 4 && pending.Count > 0; pass++)
			{
				foreach (var child in pending.ToList())
				{
					var lp = child.LayoutParameters as LayoutParams ?? new LayoutParams(child.LayoutParameters ?? GenerateDefaultLayoutParams());
					// The single | makes all four edges evaluate, so every out value is set before
					// placement.
					if (!TryEdge(lp.StartToStart, lp.StartToEnd, true, placed, r - l, b - t, out var left) |
						!TryEdge(lp.EndToEnd, lp.EndToStart, false, placed, r - l, b - t, out var right) |
						!TryEdgeV(lp.TopToTop, lp.TopToBottom, true, placed, r - l, b - t, out var top) |
						!TryEdgeV(lp.BottomToBottom, lp.BottomToTop, false, placed, r - l, b - t, out var bottom))
					{
						if (pass < 3) continue;
					}
					var w = child.MeasuredWidth;
					var h = child.MeasuredHeight;
					int x, y;
					if (left.HasValue && right.HasValue) x = (int)(left.Value + lp.LeftMargin + (right.Value - lp.RightMargin - left.Value - lp.LeftMargin - w) * lp.HorizontalBias);
					else if (right.HasValue) x = right.Value - lp.RightMargin - w;
					else x = (left ?? PaddingLeft) + lp.LeftMargin;
					if (top.HasValue && bottom.HasValue) y = (int)(top.Value + lp.TopMargin + (bottom.Value - lp.BottomMargin - top.Value - lp.TopMargin - h) * lp.VerticalBias);
					else if (bottom.HasValue) y = bottom.Value - lp.BottomMargin - h;
					else y = (top ?? PaddingTop) + lp.TopMargin;
					child.Layout(x, y, x + w, y + h);
					if (child.Id != NoId) placed[child.Id] = new Rect(x, y, x + w, y + h);
					pending.Remove(child);
				}
			}
		}

		private bool TryEdge(int sameSide, int otherSide, bool isStart, Dictionary<int, Rect> placed, int width, int height, out int? edge)
		{
			edge = null;
			var id = sameSide != LayoutParams.Unset ? sameSide : otherSide;
			if (id == LayoutParams.Unset) return true;
			var useStartOfTarget = sameSide != LayoutParams.Unset ? isStart : !isStart;
			if (id == LayoutParams.ParentId) { edge = useStartOfTarget ? PaddingLeft : width - PaddingRight; return true; }
			// A target that is Gone or absent counts as no constraint. AndroidX instead collapses
			// a Gone view to a point and still resolves constraints to it.
			if (!placed.TryGetValue(id, out var rect)) return FindChild(id) == null;
			edge = useStartOfTarget ? rect.Left : rect.Right;
			return true;
		}

		private bool TryEdgeV(int sameSide, int otherSide, bool isTop, Dictionary<int, Rect> placed, int width, int height, out int? edge)
		{
			edge = null;
			var id = sameSide != LayoutParams.Unset ? sameSide : otherSide;
			if (id == LayoutParams.Unset) return true;
			var useTopOfTarget = sameSide != LayoutParams.Unset ? isTop : !isTop;
			if (id == LayoutParams.ParentId) { edge = useTopOfTarget ? PaddingTop : height - PaddingBottom; return true; }
			if (!placed.TryGetValue(id, out var rect)) return FindChild(id) == null;
			edge = useTopOfTarget ? rect.Top : rect.Bottom;
			return true;
		}

		private Android.Views.View FindChild(int id) => Enumerable.Range(0, ChildCount).Select(GetChildAt).FirstOrDefault(c => c.Id == id && c.Visibility != ViewStates.Gone);

		public new class LayoutParams : ViewGroup.MarginLayoutParams
		{
			public const int Unset = -1;
			public const int ParentId = 0;
			public const int MatchConstraint = 0;

			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source)
			{
				if (source is LayoutParams c)
				{
					StartToStart = c.StartToStart; StartToEnd = c.StartToEnd; EndToEnd = c.EndToEnd; EndToStart = c.EndToStart;
					TopToTop = c.TopToTop; TopToBottom = c.TopToBottom; BottomToBottom = c.BottomToBottom; BottomToTop = c.BottomToTop;
					HorizontalBias = c.HorizontalBias; VerticalBias = c.VerticalBias; DimensionRatio = c.DimensionRatio;
				}
			}
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
			{
				int Ref(params string[] names)
				{
					foreach (var name in names)
					{
						var v = attrs.GetAttributeValue(null, name);
						if (v == null) continue;
						if (v == "parent") return ParentId;
						if (ResourceTable.TryGetIdOfReference(v, out var id)) return id;
					}
					return Unset;
				}
				StartToStart = Ref("layout_constraintStart_toStartOf", "layout_constraintLeft_toLeftOf");
				StartToEnd = Ref("layout_constraintStart_toEndOf", "layout_constraintLeft_toRightOf");
				EndToEnd = Ref("layout_constraintEnd_toEndOf", "layout_constraintRight_toRightOf");
				EndToStart = Ref("layout_constraintEnd_toStartOf", "layout_constraintRight_toLeftOf");
				TopToTop = Ref("layout_constraintTop_toTopOf");
				TopToBottom = Ref("layout_constraintTop_toBottomOf");
				BottomToBottom = Ref("layout_constraintBottom_toBottomOf");
				BottomToTop = Ref("layout_constraintBottom_toTopOf");
				HorizontalBias = attrs.GetAttributeFloatValue(null, "layout_constraintHorizontal_bias", 0.5f);
				VerticalBias = attrs.GetAttributeFloatValue(null, "layout_constraintVertical_bias", 0.5f);
				DimensionRatio = attrs.GetAttributeValue(null, "layout_constraintDimensionRatio");
			}

			public int StartToStart { get; set; } = Unset;
			public int StartToEnd { get; set; } = Unset;
			public int EndToEnd { get; set; } = Unset;
			public int EndToStart { get; set; } = Unset;
			public int TopToTop { get; set; } = Unset;
			public int TopToBottom { get; set; } = Unset;
			public int BottomToBottom { get; set; } = Unset;
			public int BottomToTop { get; set; } = Unset;
			/// <summary>
			/// Left and start constraints share one field, so a right-to-left layout never swaps
			/// them. AndroidX keeps separate fields and resolves them by layout direction.
			/// </summary>
			public int LeftToLeft { get => StartToStart; set => StartToStart = value; }
			public int LeftToRight { get => StartToEnd; set => StartToEnd = value; }
			public int RightToLeft { get => EndToStart; set => EndToStart = value; }
			public int RightToRight { get => EndToEnd; set => EndToEnd = value; }
			public float HorizontalBias { get; set; } = 0.5f;
			public float VerticalBias { get; set; } = 0.5f;
			/// <summary>
			/// DimensionRatio, MatchConstraintMaxWidth, MatchConstraintMaxHeight and
			/// ConstrainedWidth are stored, but measure and layout never read them, unlike
			/// AndroidX, which applies them when sizing matched-constraint children.
			/// </summary>
			public string DimensionRatio { get; set; }
			public int MatchConstraintMaxWidth { get; set; }
			public int MatchConstraintMaxHeight { get; set; }
			public int ConstrainedWidth { get; set; }

			internal bool HasHorizontalPair => (StartToStart != Unset || StartToEnd != Unset) && (EndToEnd != Unset || EndToStart != Unset);
			internal bool HasVerticalPair => (TopToTop != Unset || TopToBottom != Unset) && (BottomToBottom != Unset || BottomToTop != Unset);
		}
	}

	/// <summary>A helper view of a constraint layout that refers to other children by id.</summary>
	public abstract class ConstraintHelper : Android.Views.View
	{
		private int[] _referencedIds = Array.Empty<int>();

		protected ConstraintHelper(Context context) : base(context) { }
		protected ConstraintHelper(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			var ids = attrs?.GetAttributeValue(null, "constraint_referenced_ids");
			if (ids != null)
				_referencedIds = ids.Split(',').Select(n => ResourceTable.GetId("id", n.Trim())).Where(id => id != 0).ToArray();
		}

		internal ConstraintLayout Owner { get; set; }

		public int[] GetReferencedIds() => _referencedIds.ToArray();
		public virtual void SetReferencedIds(int[] ids)
		{
			_referencedIds = ids.ToArray();
			Apply();
		}

		protected IEnumerable<Android.Views.View> Referenced() => _referencedIds.Select(id => Owner?.FindViewById(id)).Where(v => v != null);
		protected virtual void Apply() { }

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => SetMeasuredDimension(0, 0);
	}

	/// <summary>Sets its visibility (and enabled state) on every view it refers to.</summary>
	[Register("androidx/constraintlayout/widget/Group")]
	public class Group : ConstraintHelper
	{
		public Group(Context context) : base(context) { }
		public Group(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public override ViewStates Visibility
		{
			get => base.Visibility;
			set
			{
				base.Visibility = value;
				Apply();
			}
		}

		public override bool Enabled
		{
			get => base.Enabled;
			set
			{
				base.Enabled = value;
				foreach (var v in Referenced()) v.Enabled = value;
			}
		}

		protected override void Apply()
		{
			foreach (var v in Referenced()) v.Visibility = base.Visibility;
		}

		protected override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();
			Apply();
		}
	}

	/// <summary>
	/// Guide attributes are not read, so a guideline is placed like any other child by its own
	/// constraints, at the top-left when it has none. AndroidX positions it by its begin, end or
	/// percent value.
	/// </summary>
	[Register("androidx/constraintlayout/widget/Guideline")]
	public class Guideline : Android.Views.View
	{
		public Guideline(Context context) : base(context) { }
		public Guideline(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	/// <summary>
	/// Nothing moves a barrier to the outer edge of the views it refers to, as AndroidX does. It
	/// measures 0×0 and sits where its own constraints put it.
	/// </summary>
	[Register("androidx/constraintlayout/widget/Barrier")]
	public class Barrier : ConstraintHelper
	{
		public Barrier(Context context) : base(context) { }
		public Barrier(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}
}

namespace AndroidX.CoordinatorLayout.Widget
{
	/// <summary>A frame whose children may carry behaviors; nested scrolls of descendants go to those behaviors.</summary>
	[Register("androidx/coordinatorlayout/widget/CoordinatorLayout")]
	public class CoordinatorLayout : FrameLayout, AndroidX.Core.View.INestedScrollingParent
	{
		private readonly List<Android.Views.View> _accepted = new List<Android.Views.View>();

		public CoordinatorLayout(Context context) : base(context) { }
		public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public CoordinatorLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected CoordinatorLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

		private IEnumerable<(Android.Views.View child, Behavior behavior)> Behaviors()
			=> Enumerable.Range(0, ChildCount).Select(GetChildAt).Select(c => (c, (c.LayoutParameters as LayoutParams)?.Behavior)).Where(p => p.Item2 != null);

		/// <summary>
		/// Gone children are asked too, and accepting behaviors get no OnNestedScrollAccepted.
		/// AndroidX skips Gone children and notifies each behavior that accepts.
		/// </summary>
		public virtual bool OnStartNestedScroll(Android.Views.View child, Android.Views.View target, int axes)
		{
			_accepted.Clear();
			foreach (var (view, behavior) in Behaviors())
				if (behavior.OnStartNestedScroll(this, view, child, target, axes, 0)) _accepted.Add(view);
			return _accepted.Count > 0;
		}

		public virtual void OnNestedScroll(Android.Views.View target, int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed)
		{
			foreach (var (view, behavior) in Behaviors().Where(b => _accepted.Contains(b.child)))
				behavior.OnNestedScroll(this, view, target, dxConsumed, dyConsumed, dxUnconsumed, dyUnconsumed, 0, new int[2]);
		}

		/// <summary>
		/// Every behavior writes into the caller's consumed array directly, unlike AndroidX, which
		/// gives each behavior a fresh array and reports the largest amount consumed on each axis.
		/// </summary>
		public virtual void OnNestedPreScroll(Android.Views.View target, int dx, int dy, int[] consumed)
		{
			foreach (var (view, behavior) in Behaviors().Where(b => _accepted.Contains(b.child)))
				behavior.OnNestedPreScroll(this, view, target, dx, dy, consumed, 0);
		}

		public virtual bool OnNestedFling(Android.Views.View target, float velocityX, float velocityY, bool consumed)
			=> Behaviors().Where(b => _accepted.Contains(b.child)).Aggregate(false, (handled, b) => b.behavior.OnNestedFling(this, b.child, target, velocityX, velocityY, consumed) | handled);

		public virtual bool OnNestedPreFling(Android.Views.View target, float velocityX, float velocityY)
			=> Behaviors().Where(b => _accepted.Contains(b.child)).Aggregate(false, (handled, b) => b.behavior.OnNestedPreFling(this, b.child, target, velocityX, velocityY) | handled);

		public virtual void OnStopNestedScroll(Android.Views.View target)
		{
			foreach (var (view, behavior) in Behaviors().Where(b => _accepted.Contains(b.child)))
				behavior.OnStopNestedScroll(this, view, target, 0);
			_accepted.Clear();
		}

		/// <summary>Reacts to a child's nested scrolls.</summary>
		public abstract class Behavior : Java.Lang.Object
		{
			protected Behavior() { }
			protected Behavior(Context context, IAttributeSet attrs) { }
			protected Behavior(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

			public virtual bool OnStartNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, Android.Views.View directTargetChild, Android.Views.View target, int axes, int type) => false;
			public virtual void OnNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, Android.Views.View target, int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int type, int[] consumed) { }
			public virtual void OnNestedPreScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, Android.Views.View target, int dx, int dy, int[] consumed, int type) { }
			public virtual bool OnNestedFling(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, Android.Views.View target, float velocityX, float velocityY, bool consumed) => false;
			public virtual bool OnNestedPreFling(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, Android.Views.View target, float velocityX, float velocityY) => false;
			public virtual void OnStopNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, Android.Views.View target, int type) { }
			/// <summary>
			/// Nothing in the layout calls these two touch methods, unlike AndroidX, which routes
			/// touches through them.
			/// </summary>
			public virtual bool OnInterceptTouchEvent(CoordinatorLayout parent, Java.Lang.Object child, MotionEvent ev) => false;
			public virtual bool OnTouchEvent(CoordinatorLayout parent, Java.Lang.Object child, MotionEvent ev) => false;
		}

		public new class LayoutParams : FrameLayout.LayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source)
			{
				if (source is LayoutParams c) Behavior = c.Behavior;
			}
			/// <summary>
			/// The layout_behavior attribute is not read, so a behavior exists only if set in code.
			/// AndroidX instantiates the named class.
			/// </summary>
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }

			public Behavior Behavior { get; set; }
			/// <summary>
			/// AnchorId and AnchorGravity are only stored, and no child is positioned against its
			/// anchor as in AndroidX.
			/// </summary>
			public int AnchorId { get; set; } = NoId;
			public GravityFlags AnchorGravity { get; set; }
		}
	}
}

namespace AndroidX.DrawerLayout.Widget
{
	/// <summary>A frame with a drawer that opens from the start edge; the first child is the content.</summary>
	[Register("androidx/drawerlayout/widget/DrawerLayout")]
	public class DrawerLayout : FrameLayout
	{
		public const int LockModeUnlocked = 0;
		public const int LockModeLockedClosed = 1;
		public const int LockModeLockedOpen = 2;
		public const int StateIdle = 0;

		private readonly List<IDrawerListener> _listeners = new List<IDrawerListener>();
		private bool _open;

		public DrawerLayout(Context context) : base(context) { }
		public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public DrawerLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected DrawerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public int DrawerLockMode { get; private set; }

		public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;
		public event EventHandler<DrawerClosedEventArgs> DrawerClosed;
		public event EventHandler<DrawerSlideEventArgs> DrawerSlide;

		public void AddDrawerListener(IDrawerListener listener) => _listeners.Add(listener);
		public void RemoveDrawerListener(IDrawerListener listener) => _listeners.Remove(listener);

		public void SetDrawerLockMode(int lockMode)
		{
			DrawerLockMode = lockMode;
			if (lockMode == LockModeLockedClosed) CloseDrawers();
			else if (lockMode == LockModeLockedOpen) OpenDrawer((int)GravityFlags.Start);
		}

		/// <summary>
		/// The drawer is always the second child and layout_gravity is ignored. AndroidX finds
		/// drawers by their gravity and supports one per edge.
		/// </summary>
		private Android.Views.View Drawer => ChildCount > 1 ? GetChildAt(1) : null;

		/// <summary>As Android lays it out: a closed drawer is off the screen (invisible).</summary>
		public override void OnViewAdded(Android.Views.View child)
		{
			if (child == Drawer) child.Visibility = _open ? ViewStates.Visible : ViewStates.Invisible;
		}

		public bool IsDrawerOpen(int gravity) => _open;
		public bool IsDrawerOpen(Android.Views.View drawer) => _open;
		public bool IsDrawerVisible(int gravity) => _open;

		public void OpenDrawer(int gravity)
		{
			// The lock mode also blocks calls from code here. AndroidX locks only user gestures
			// and still honours OpenDrawer and CloseDrawer.
			if (_open || DrawerLockMode == LockModeLockedClosed) return;
			_open = true;
			var drawer = Drawer;
			if (drawer != null) drawer.Visibility = ViewStates.Visible;
			// Opening happens at once with a single slide to 1 and no animation, and
			// OnDrawerStateChanged is never called. AndroidX slides the drawer in, sends a stream
			// of offsets, and reports dragging, settling and idle states.
			foreach (var l in _listeners.ToList()) { l.OnDrawerSlide(drawer, 1); l.OnDrawerOpened(drawer); }
			DrawerSlide?.Invoke(this, new DrawerSlideEventArgs(drawer, 1));
			DrawerOpened?.Invoke(this, new DrawerOpenedEventArgs(drawer));
		}

		public void OpenDrawer(Android.Views.View drawerView) => OpenDrawer((int)GravityFlags.Start);

		public void CloseDrawer(int gravity)
		{
			if (!_open || DrawerLockMode == LockModeLockedOpen) return;
			_open = false;
			var drawer = Drawer;
			if (drawer != null) drawer.Visibility = ViewStates.Invisible;
			foreach (var l in _listeners.ToList()) { l.OnDrawerSlide(drawer, 0); l.OnDrawerClosed(drawer); }
			DrawerSlide?.Invoke(this, new DrawerSlideEventArgs(drawer, 0));
			DrawerClosed?.Invoke(this, new DrawerClosedEventArgs(drawer));
		}

		public void CloseDrawer(Android.Views.View drawerView) => CloseDrawer((int)GravityFlags.Start);
		public void CloseDrawers() => CloseDrawer((int)GravityFlags.Start);

		public interface IDrawerListener : IJavaObject
		{
			void OnDrawerSlide(Android.Views.View drawerView, float slideOffset);
			void OnDrawerOpened(Android.Views.View drawerView);
			void OnDrawerClosed(Android.Views.View drawerView);
			void OnDrawerStateChanged(int newState);
		}

		public class DrawerOpenedEventArgs : EventArgs
		{
			public DrawerOpenedEventArgs(Android.Views.View drawerView) { DrawerView = drawerView; }
			public Android.Views.View DrawerView { get; }
		}

		public class DrawerClosedEventArgs : EventArgs
		{
			public DrawerClosedEventArgs(Android.Views.View drawerView) { DrawerView = drawerView; }
			public Android.Views.View DrawerView { get; }
		}

		public class DrawerSlideEventArgs : EventArgs
		{
			public DrawerSlideEventArgs(Android.Views.View drawerView, float slideOffset) { DrawerView = drawerView; SlideOffset = slideOffset; }
			public Android.Views.View DrawerView { get; }
			public float SlideOffset { get; }
		}
	}
}

namespace AndroidX.ViewPager2.Widget
{
	/// <summary>Pages of a recycler-view adapter, one shown at a time; CurrentItem selects it and tells the callbacks.</summary>
	[Register("androidx/viewpager2/widget/ViewPager2")]
	public sealed class ViewPager2 : ViewGroup
	{
		public const int OrientationHorizontal = 0;
		public const int OrientationVertical = 1;
		public const int OffscreenPageLimitDefault = -1;

		private readonly AndroidX.RecyclerView.Widget.RecyclerView _recyclerView;
		private readonly List<OnPageChangeCallback> _callbacks = new List<OnPageChangeCallback>();
		private AndroidX.RecyclerView.Widget.RecyclerView.Adapter _adapter;
		private int _currentItem;

		public ViewPager2(Context context) : this(context, null) { }
		public ViewPager2(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			_recyclerView = new AndroidX.RecyclerView.Widget.RecyclerView(context);
			_recyclerView.SetLayoutManager(new AndroidX.RecyclerView.Widget.LinearLayoutManager(context, AndroidX.RecyclerView.Widget.LinearLayoutManager.Horizontal, false));
			AddView(_recyclerView, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
		}

		/// <summary>
		/// Orientation, OffscreenPageLimit and UserInputEnabled are only stored. The layout manager
		/// stays horizontal and swipes are never blocked, unlike AndroidX.
		/// </summary>
		public int Orientation { get; set; } = OrientationHorizontal;
		public int OffscreenPageLimit { get; set; } = OffscreenPageLimitDefault;
		public bool UserInputEnabled { get; set; } = true;
		public int ScrollState => _recyclerView.ScrollState;
		public Android.Views.View GetChildRecyclerView() => _recyclerView;

		public AndroidX.RecyclerView.Widget.RecyclerView.Adapter Adapter
		{
			get => _adapter;
			set
			{
				_adapter = value;
				_recyclerView.SetAdapter(value);
				_currentItem = 0;
			}
		}

		public int CurrentItem
		{
			get => _currentItem;
			set => SetCurrentItem(value, true);
		}

		/// <summary>
		/// smoothScroll is ignored, and the callbacks fire at once with offset 0 and the idle
		/// state. Swipes inside the recycler view do not update CurrentItem, unlike AndroidX, which
		/// tracks the scroll and reports it.
		/// </summary>
		public void SetCurrentItem(int item, bool smoothScroll)
		{
			var count = _adapter?.ItemCount ?? 0;
			if (count == 0) return;
			item = Math.Clamp(item, 0, count - 1);
			if (item == _currentItem) return;
			_currentItem = item;
			foreach (var c in _callbacks.ToList())
			{
				c.OnPageScrolled(item, 0, 0);
				c.OnPageSelected(item);
				c.OnPageScrollStateChanged(0);
			}
			RequestLayout();
		}

		public void RegisterOnPageChangeCallback(OnPageChangeCallback callback) => _callbacks.Add(callback);
		public void UnregisterOnPageChangeCallback(OnPageChangeCallback callback) => _callbacks.Remove(callback);

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			_recyclerView.Measure(widthMeasureSpec, heightMeasureSpec);
			SetMeasuredDimension(ResolveSize(_recyclerView.MeasuredWidth, widthMeasureSpec), ResolveSize(_recyclerView.MeasuredHeight, heightMeasureSpec));
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			_recyclerView.Layout(0, 0, r - l, b - t);
			var page = _recyclerView.FindViewHolderForAdapterPosition(_currentItem)?.ItemView;
			if (page != null) _recyclerView.ScrollTo(page.Left, 0);
		}

		public abstract class OnPageChangeCallback : Java.Lang.Object
		{
			public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }
			public virtual void OnPageSelected(int position) { }
			public virtual void OnPageScrollStateChanged(int state) { }
		}
	}
}

namespace AndroidX.ViewPager2.Adapter
{
	/// <summary>
	/// Pages that are fragments: each page's holder is a frame with an id of its own, and the fragment of its item
	/// (made by CreateFragment once per item id, kept by tag "f" + id) is added into that frame in the fragment manager.
	/// </summary>
	[Register("androidx/viewpager2/adapter/FragmentStateAdapter")]
	public abstract class FragmentStateAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
	{
		private readonly AndroidX.Fragment.App.FragmentManager _fragmentManager;

		protected FragmentStateAdapter(AndroidX.Fragment.App.FragmentManager fragmentManager, AndroidX.Lifecycle.Lifecycle lifecycle)
		{
			_fragmentManager = fragmentManager;
			Lifecycle = lifecycle;
			HasStableIds = true;
		}

		public AndroidX.Lifecycle.Lifecycle Lifecycle { get; }

		public abstract AndroidX.Fragment.App.Fragment CreateFragment(int position);

		public override long GetItemId(int position) => position;

		public virtual bool ContainsItem(long itemId) => itemId >= 0 && itemId < ItemCount;

		public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var frame = new FrameLayout(parent.Context) { Id = View.GenerateViewId() };
			frame.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			return new FragmentViewHolder(frame);
		}

		public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
		{
			var tag = "f" + GetItemId(position);
			var fragment = _fragmentManager.FindFragmentByTag(tag);
			var transaction = _fragmentManager.BeginTransaction();
			if (fragment != null)
			{
				if (fragment.IsAdded && fragment.View?.Parent == holder.ItemView) return;
				transaction.Remove(fragment);
			}

			// A fragment is made for the item only once; when its frame changes, a new one is made for the new frame.
			transaction.Add(holder.ItemView.Id, CreateFragment(position), tag);
			transaction.CommitAllowingStateLoss();
		}

		/// <summary>
		/// The fragment is removed and its state is not kept, so binding the item again creates a
		/// new fragment. AndroidX saves the fragment's state on removal and restores it later.
		/// </summary>
		public override void OnViewRecycled(Java.Lang.Object holder)
		{
			var frame = (holder as AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder)?.ItemView;
			var fragment = _fragmentManager.Fragments.FirstOrDefault(f => f.View != null && f.View.Parent == frame);
			if (fragment != null && !_fragmentManager.IsDestroyed)
				_fragmentManager.BeginTransaction().Remove(fragment).CommitAllowingStateLoss();
		}

		private sealed class FragmentViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
		{
			public FragmentViewHolder(View itemView) : base(itemView) { }
		}
	}
}

namespace AndroidX.ViewPager.Widget
{
	/// <summary>Pages of an adapter, one shown at a time.</summary>
	[Register("androidx/viewpager/widget/ViewPager")]
	public class ViewPager : ViewGroup
	{
		private PagerAdapter _adapter;
		private int _currentItem;
		private readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();

		public ViewPager(Context context) : base(context) { }
		public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public PagerAdapter Adapter
		{
			get => _adapter;
			set
			{
				_adapter = value;
				RemoveAllViews();
				if (value == null) return;
				// Every page is instantiated at once and OffscreenPageLimit is ignored, unlike
				// AndroidX, which keeps only the current page and the pages within the limit.
				for (var i = 0; i < value.Count; i++) value.InstantiateItem(this, i);
			}
		}

		public int OffscreenPageLimit { get; set; } = 1;

		public int CurrentItem
		{
			get => _currentItem;
			set
			{
				if (_adapter == null || value == _currentItem || value < 0 || value >= _adapter.Count) return;
				_currentItem = value;
				foreach (var l in _listeners.ToList()) l.OnPageSelected(value);
				RequestLayout();
			}
		}

		public void AddOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Add(listener);
		public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Remove(listener);

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			for (var i = 0; i < ChildCount; i++)
			{
				var child = GetChildAt(i);
				child.Measure(MeasureSpec.MakeMeasureSpec(r - l, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(b - t, MeasureSpecMode.Exactly));
				var x = (i - _currentItem) * (r - l);
				child.Layout(x, 0, x + r - l, b - t);
			}
		}

		public interface IOnPageChangeListener : IJavaObject
		{
			void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
			void OnPageSelected(int position);
			void OnPageScrollStateChanged(int state);
		}
	}

	public abstract class PagerAdapter : Java.Lang.Object
	{
		public abstract int Count { get; }
		public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);
		/// <summary>
		/// Returns null instead of throwing, unlike AndroidX, whose default implementation throws
		/// because subclasses must override it.
		/// </summary>
		public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;
		public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) { }
		/// <summary>
		/// The body is empty, so the pager never refreshes, unlike AndroidX, which notifies the
		/// pager so it rebuilds its pages.
		/// </summary>
		public virtual void NotifyDataSetChanged() { }
	}
}

namespace Android.Text
{
	internal static class HtmlConverterAccess
	{
		public static ISpanned Convert(string source, Android.Text.Html.IImageGetter imageGetter, Android.Text.Html.ITagHandler tagHandler)
			=> HtmlConverter.Convert(source, imageGetter, tagHandler);
	}
}
