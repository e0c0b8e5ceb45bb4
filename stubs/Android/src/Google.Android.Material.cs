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
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace Google.Android.Material.TextField
{
	/// <summary>A text field: an edit text child, a hint, an error, and start/end icons with their listeners.</summary>
	[Register("com/google/android/material/textfield/TextInputLayout")]
	public class TextInputLayout : LinearLayout
	{
		public const int EndIconNone = 0;
		public const int EndIconPasswordToggle = 1;
		public const int EndIconClearText = 2;
		public const int EndIconDropdownMenu = 3;
		public const int EndIconCustom = -1;

		private string _error;
		private View.IOnClickListener _endIconListener;
		private View.IOnClickListener _errorIconListener;
		private View.IOnClickListener _startIconListener;

		public TextInputLayout(Context context) : this(context, null) { }
		public TextInputLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
		public TextInputLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Orientation = global::Android.Widget.Orientation.Vertical;
			// Only the android:hint attribute is read here, while the Material library's
			// TextInputLayout also reads its other XML attributes, such as error, helper text,
			// counter and end icon settings, so those stay at their defaults when inflated from a
			// layout.
			var hint = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "hint");
			if (hint != null) Hint = Attr(hint);
		}
		protected TextInputLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public EditText EditText { get; private set; }
		public virtual string Hint { get; set; }
		public bool HintEnabled { get; set; } = true;
		public bool HintAnimationEnabled { get; set; } = true;
		public string HelperText { get; set; }
		public bool HelperTextEnabled { get; set; }
		public string PlaceholderText { get; set; }
		public string PrefixText { get; set; }
		public string SuffixText { get; set; }
		public bool CounterEnabled { get; set; }
		public int CounterMaxLength { get; set; } = -1;
		public int EndIconMode { get; set; }
		public Drawable EndIconDrawable { get; set; }
		public Drawable StartIconDrawable { get; set; }
		public Drawable ErrorIconDrawable { get; set; }
		public ColorStateList StartIconTintList { get; private set; }
		public ColorStateList EndIconTintList { get; private set; }
		public ColorStateList HintTextColor { get; set; }
		public ColorStateList DefaultHintTextColor { get; set; }
		public bool ErrorEnabled { get; set; }
		public bool IsEndIconVisible => EndIconMode != EndIconNone || EndIconDrawable != null;

		/// <summary>Setting an error turns the error on; null clears it.</summary>
		public string Error
		{
			get => ErrorEnabled ? _error : null;
			set
			{
				_error = value;
				if (!string.IsNullOrEmpty(value)) ErrorEnabled = true;
				RefreshDrawableState();
			}
		}

		public void SetStartIconDrawable(int resId) => StartIconDrawable = resId == 0 ? null : Resources.GetDrawable(resId, Context?.Theme);
		public void SetStartIconDrawable(Drawable drawable) => StartIconDrawable = drawable;
		public void SetEndIconDrawable(int resId) => EndIconDrawable = resId == 0 ? null : Resources.GetDrawable(resId, Context?.Theme);
		public void SetEndIconDrawable(Drawable drawable) => EndIconDrawable = drawable;
		public void SetStartIconTintList(ColorStateList tint) => StartIconTintList = tint;
		public void SetEndIconTintList(ColorStateList tint) => EndIconTintList = tint;
		public void SetEndIconOnClickListener(View.IOnClickListener listener) => _endIconListener = listener;
		public void SetErrorIconOnClickListener(View.IOnClickListener listener) => _errorIconListener = listener;
		public void SetStartIconOnClickListener(View.IOnClickListener listener) => _startIconListener = listener;
		public void SetBoxStrokeColorStateList(ColorStateList stateList) => BoxStrokeColorStateList = stateList;
		public ColorStateList BoxStrokeColorStateList { get; private set; }
		public global::Android.Graphics.Color BoxStrokeColor { get; set; }
		public global::Android.Graphics.Color BoxBackgroundColor { get; set; }

		/// <summary>What a tap on the end icon does (the password toggle and clear-text modes act on the text; the listener runs for any).</summary>
		public void PerformEndIconClick()
		{
			// Only clear-text mode acts on the text here, and password toggle mode leaves the
			// input unmasked and unchanged. In the Material library the password toggle switches
			// the password transformation, and a listener set with SetEndIconOnClickListener
			// replaces the mode's own action instead of running after it.
			if (EndIconMode == EndIconClearText) EditText?.SetText(string.Empty, global::Android.Widget.TextView.BufferType.Editable);
			_endIconListener?.OnClick(this);
		}

		public void PerformErrorIconClick() => _errorIconListener?.OnClick(this);
		public void PerformStartIconClick() => _startIconListener?.OnClick(this);

		public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
		{
			if (child is EditText editText)
			{
				if (EditText != null) throw new Java.Lang.IllegalArgumentException("We already have an EditText, can only have one");
				EditText = editText;
				if (Hint == null && editText.Hint != null)
				{
					Hint = editText.Hint;
					editText.Hint = null;
				}
			}
			base.AddView(child, index, @params);
		}
	}

	[Register("com/google/android/material/textfield/TextInputEditText")]
	public class TextInputEditText : AndroidX.AppCompat.Widget.AppCompatEditText
	{
		public TextInputEditText(Context context) : base(context) { }
		public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected TextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public TextInputLayout TextInputLayout
		{
			get
			{
				for (var p = Parent; p != null; p = p.Parent)
					if (p is TextInputLayout layout) return layout;
				return null;
			}
		}
	}

	[Register("com/google/android/material/textfield/MaterialAutoCompleteTextView")]
	public class MaterialAutoCompleteTextView : AutoCompleteTextView
	{
		public MaterialAutoCompleteTextView(Context context) : base(context) { }
		public MaterialAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}
}

namespace Google.Android.Material.Button
{
	/// <summary>A button with an icon, a stroke and corners; checkable when in a toggle group.</summary>
	[Register("com/google/android/material/button/MaterialButton")]
	public class MaterialButton : AndroidX.AppCompat.Widget.AppCompatButton, ICheckable
	{
		public const int IconGravityStart = 1;
		public const int IconGravityTextStart = 2;
		public const int IconGravityEnd = 3;
		public const int IconGravityTextEnd = 4;
		public const int IconGravityTop = 16;

		private bool _checked;

		public MaterialButton(Context context) : this(context, null) { }
		public MaterialButton(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
		public MaterialButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			var icon = attrs?.GetAttributeValue(null, "icon");
			if (icon != null && ResourceTable.TryGetIdOfReference(icon, out var id)) Icon = new Drawable { ResourceId = id };
			Checkable = attrs?.GetAttributeBooleanValue(XmlAttributeSet.AndroidNamespace, "checkable", false) ?? false;
		}
		protected MaterialButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Drawable Icon { get; set; }
		public ColorStateList IconTint { get; set; }
		public int IconGravity { get; set; } = IconGravityStart;
		public int IconPadding { get; set; }
		public int IconSize { get; set; }
		public ColorStateList StrokeColor { get; set; }
		public int StrokeWidth { get; set; }
		public int CornerRadius { get; set; }
		public ColorStateList RippleColor { get; set; }
		public bool Checkable { get; set; }

		public void SetIconResource(int iconResourceId) => Icon = iconResourceId == 0 ? null : Resources.GetDrawable(iconResourceId, Context?.Theme);
		public void SetIconTintResource(int iconTintResourceId) => IconTint = Resources.GetColorStateList(iconTintResourceId, Context?.Theme);

		public bool Checked
		{
			get => _checked;
			set
			{
				if (!Checkable || _checked == value) return;
				_checked = value;
				RefreshDrawableState();
				CheckedChange?.Invoke(this, new CheckedEventArgs(this, value));
			}
		}

		public void Toggle() => Checked = !Checked;

		public override bool PerformClick()
		{
			if (Checkable) Toggle();
			return base.PerformClick();
		}

		public event EventHandler<CheckedEventArgs> CheckedChange;

		public class CheckedEventArgs : EventArgs
		{
			public CheckedEventArgs(MaterialButton button, bool isChecked) { Button = button; IsChecked = isChecked; }
			public MaterialButton Button { get; }
			public bool IsChecked { get; }
		}
	}
}

namespace Google.Android.Material.SwitchMaterial
{
	[Register("com/google/android/material/switchmaterial/SwitchMaterial")]
	public class SwitchMaterial : AndroidX.AppCompat.Widget.SwitchCompat
	{
		public SwitchMaterial(Context context) : base(context) { }
		public SwitchMaterial(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public SwitchMaterial(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected SwitchMaterial(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public bool UseMaterialThemeColors { get; set; } = true;
	}
}

namespace Google.Android.Material.CheckBox
{
	/// <summary>A check box with an indeterminate state besides checked and unchecked.</summary>
	[Register("com/google/android/material/checkbox/MaterialCheckBox")]
	public class MaterialCheckBox : AndroidX.AppCompat.Widget.AppCompatCheckBox
	{
		public const int StateUnchecked = 0;
		public const int StateChecked = 1;
		public const int StateIndeterminate = 2;

		private bool _indeterminate;

		public MaterialCheckBox(Context context) : base(context) { }
		public MaterialCheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public MaterialCheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected MaterialCheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public int CheckedState
		{
			get => _indeterminate ? StateIndeterminate : Checked ? StateChecked : StateUnchecked;
			set
			{
				_indeterminate = value == StateIndeterminate;
				Checked = value == StateChecked;
				RefreshDrawableState();
			}
		}

		public override bool Checked
		{
			get => base.Checked;
			set
			{
				// Setting Checked to false leaves an indeterminate box indeterminate here, because
				// only true clears the flag. CheckedState relies on this when it sets
				// StateIndeterminate. In the Material library, setChecked(false) always moves the
				// box to the unchecked state.
				if (value) _indeterminate = false;
				base.Checked = value;
			}
		}

		public override void Toggle()
		{
			if (_indeterminate)
			{
				_indeterminate = false;
				base.Checked = true;
				return;
			}
			base.Toggle();
		}
	}
}

namespace Google.Android.Material.TextView
{
	[Register("com/google/android/material/textview/MaterialTextView")]
	public class MaterialTextView : AndroidX.AppCompat.Widget.AppCompatTextView
	{
		public MaterialTextView(Context context) : base(context) { }
		public MaterialTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public MaterialTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected MaterialTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}
}

namespace Google.Android.Material.ImageView
{
	[Register("com/google/android/material/imageview/ShapeableImageView")]
	public class ShapeableImageView : AndroidX.AppCompat.Widget.AppCompatImageView
	{
		public ShapeableImageView(Context context) : base(context) { }
		public ShapeableImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ShapeableImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected ShapeableImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public ColorStateList StrokeColor { get; set; }
		public float StrokeWidth { get; set; }
	}
}

namespace Google.Android.Material.Card
{
	[Register("com/google/android/material/card/MaterialCardView")]
	public class MaterialCardView : FrameLayout
	{
		public MaterialCardView(Context context) : base(context) { }
		public MaterialCardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public MaterialCardView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected MaterialCardView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public float Radius { get; set; }
		public float CardElevation { get; set; }
		public ColorStateList CardBackgroundColor { get; private set; }
		public void SetCardBackgroundColor(global::Android.Graphics.Color color) => CardBackgroundColor = ColorStateList.ValueOf(color);
		public void SetCardBackgroundColor(ColorStateList color) => CardBackgroundColor = color;
		public global::Android.Graphics.Color StrokeColor { get; set; }
		public int StrokeWidth { get; set; }
		public bool Checkable { get; set; }
		public bool Checked { get; set; }
	}
}

namespace Google.Android.Material.FloatingActionButton
{
	[Register("com/google/android/material/floatingactionbutton/FloatingActionButton")]
	public class FloatingActionButton : ImageButton
	{
		public FloatingActionButton(Context context) : base(context) { }
		public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public FloatingActionButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected FloatingActionButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public bool IsOrWillBeShown => Visibility == ViewStates.Visible;
		/// <summary>
		/// Show and Hide switch the visibility at once, with no animation, so IsOrWillBeShown is
		/// just the current visibility. In the Material library the change animates, and
		/// IsOrWillBeShown is already true while a show is still running.
		/// </summary>
		public void Show() => Visibility = ViewStates.Visible;
		public void Hide() => Visibility = ViewStates.Gone;
	}

	/// <summary>A floating button with an icon and a label; shrunk, only the icon shows.</summary>
	[Register("com/google/android/material/floatingactionbutton/ExtendedFloatingActionButton")]
	public class ExtendedFloatingActionButton : Google.Android.Material.Button.MaterialButton
	{
		public ExtendedFloatingActionButton(Context context) : base(context) { }
		public ExtendedFloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ExtendedFloatingActionButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected ExtendedFloatingActionButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public bool Extended { get; private set; } = true;
		public bool IsExtended => Extended;

		/// <summary>
		/// Shrinking and extending happen at once through a relayout, with no animation as in the
		/// Material library. Shrunk, OnMeasure makes the button a square of its measured height, so
		/// a button measured at 200 by 56 becomes 56 by 56.
		/// </summary>
		public void Shrink()
		{
			if (!Extended) return;
			Extended = false;
			RequestLayout();
		}

		public void Extend()
		{
			if (Extended) return;
			Extended = true;
			RequestLayout();
		}

		public void Show() => Visibility = ViewStates.Visible;
		public void Hide() => Visibility = ViewStates.Gone;

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
			if (!Extended) SetMeasuredDimension(MeasuredHeight, MeasuredHeight);
		}
	}
}

namespace Google.Android.Material.AppBar
{
	/// <summary>A vertical bar at the top of a coordinator layout; its vertical offset changes as content scrolls under it.</summary>
	[Register("com/google/android/material/appbar/AppBarLayout")]
	public class AppBarLayout : LinearLayout
	{
		private readonly List<IOnOffsetChangedListener> _listeners = new List<IOnOffsetChangedListener>();
		private int _offset;

		public AppBarLayout(Context context) : this(context, null) { }
		public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = global::Android.Widget.Orientation.Vertical; }
		protected AppBarLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public event EventHandler<OffsetChangedEventArgs> OffsetChanged;

		public void AddOnOffsetChangedListener(IOnOffsetChangedListener listener) => _listeners.Add(listener);
		public void RemoveOnOffsetChangedListener(IOnOffsetChangedListener listener) => _listeners.Remove(listener);

		/// <summary>
		/// Every child with the scroll flag counts here, wherever it sits, and nothing else is
		/// counted. The Material library stops at the first child without the flag, adds each
		/// child's vertical margins, and stops early at an exitUntilCollapsed child, subtracting
		/// that child's minimum height.
		/// </summary>
		public int TotalScrollRange => Enumerable.Range(0, ChildCount).Select(GetChildAt)
			.Where(c => c.LayoutParameters is LayoutParams lp && (lp.ScrollFlags & LayoutParams.ScrollFlagScroll) != 0)
			.Sum(c => c.Height);

		/// <summary>Moves the bar: offset is 0 (expanded) down to -TotalScrollRange (collapsed).</summary>
		public void SetVerticalOffset(int offset)
		{
			offset = Math.Clamp(offset, -TotalScrollRange, 0);
			if (offset == _offset) return;
			_offset = offset;
			TranslationY = offset;
			foreach (var l in _listeners.ToList()) l.OnOffsetChanged(this, offset);
			OffsetChanged?.Invoke(this, new OffsetChangedEventArgs(this, offset));
		}

		public void SetExpanded(bool expanded) => SetVerticalOffset(expanded ? 0 : -TotalScrollRange);
		/// <summary>
		/// The animate argument is ignored and the offset jumps at once, while the Material library
		/// animates the move when animate is true.
		/// </summary>
		public void SetExpanded(bool expanded, bool animate) => SetExpanded(expanded);

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

		public interface IOnOffsetChangedListener : IJavaObject
		{
			void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset);
		}

		public class OffsetChangedEventArgs : EventArgs
		{
			public OffsetChangedEventArgs(AppBarLayout appBarLayout, int verticalOffset) { AppBarLayout = appBarLayout; VerticalOffset = verticalOffset; }
			public AppBarLayout AppBarLayout { get; }
			public int VerticalOffset { get; }
		}

		public new class LayoutParams : LinearLayout.LayoutParams
		{
			public const int ScrollFlagNoScroll = 0;
			public const int ScrollFlagScroll = 1;
			public const int ScrollFlagExitUntilCollapsed = 2;
			public const int ScrollFlagEnterAlways = 4;
			public const int ScrollFlagEnterAlwaysCollapsed = 8;
			public const int ScrollFlagSnap = 16;

			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source)
			{
				if (source is LayoutParams a) ScrollFlags = a.ScrollFlags;
			}
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
			{
				var flags = attrs.GetAttributeValue(null, "layout_scrollFlags");
				if (flags == null) return;
				foreach (var f in flags.Split('|'))
					ScrollFlags |= f.Trim() switch { "scroll" => ScrollFlagScroll, "exitUntilCollapsed" => ScrollFlagExitUntilCollapsed, "enterAlways" => ScrollFlagEnterAlways, "enterAlwaysCollapsed" => ScrollFlagEnterAlwaysCollapsed, "snap" => ScrollFlagSnap, _ => 0 };
			}

			public int ScrollFlags { get; set; }
		}
	}
}

namespace Google.Android.Material.Color
{
	public static class MaterialColors
	{
		/// <summary>The colour of a theme attribute in the view's theme, or defaultValue.</summary>
		public static int GetColor(View view, int colorAttributeResId, int defaultValue)
			=> GetColor(view.Context, colorAttributeResId, defaultValue);

		public static int GetColor(Context context, int colorAttributeResId, int defaultValue)
		{
			var value = new TypedValue();
			if (context?.Theme != null && context.Theme.ResolveAttribute(colorAttributeResId, value, true) && value.Type == DataType.IntColorArgb8) return value.Data;
			return defaultValue;
		}

		public static int GetColor(View view, int colorAttributeResId)
		{
			var value = new TypedValue();
			if (view.Context?.Theme != null && view.Context.Theme.ResolveAttribute(colorAttributeResId, value, true) && value.Type == DataType.IntColorArgb8) return value.Data;
			throw new Java.Lang.IllegalArgumentException($"{view.GetType().Name} requires a value for the attribute #0x{colorAttributeResId:x} to be set in your app theme.");
		}

		/// <summary>overlay composited over background at overlayAlpha.</summary>
		public static int Layer(int backgroundColor, int overlayColor, float overlayAlpha)
		{
			var bg = new global::Android.Graphics.Color(backgroundColor);
			var ov = new global::Android.Graphics.Color(overlayColor);
			// The overlay's own alpha is ignored here and the result keeps the background's alpha.
			// For example, a background channel of 200 and an overlay channel of 100 at 0.1 give
			// 200 + (100 − 200) × 0.1 = 190. The Material library first multiplies overlayAlpha by
			// the overlay colour's alpha and then composites the two colours.
			int Mix(byte b, byte o) => (int)Math.Round(b + (o - b) * overlayAlpha);
			return new global::Android.Graphics.Color(Mix(bg.R, ov.R), Mix(bg.G, ov.G), Mix(bg.B, ov.B), bg.A).ToArgb;
		}
	}

	public static class DynamicColors
	{
		/// <summary>
		/// Dynamic colour always reports unavailable here and applying it does nothing, while the
		/// Material library turns it on for activities on devices that support it.
		/// </summary>
		public static bool IsDynamicColorAvailable => false;
		public static void ApplyToActivitiesIfAvailable(global::Android.App.Application application) { }
	}
}

namespace Google.Android.Material.Elevation
{
	/// <summary>Surface colours by elevation: colorSurface of the theme with colorPrimary overlaid (0, 5, 8, 11, 12, 14 %).</summary>
	public sealed class SurfaceColors : Java.Lang.Object
	{
		private readonly float _overlay;
		private SurfaceColors(float overlay) { _overlay = overlay; }

		public static SurfaceColors Surface0 { get; } = new SurfaceColors(0f);
		public static SurfaceColors Surface1 { get; } = new SurfaceColors(0.05f);
		public static SurfaceColors Surface2 { get; } = new SurfaceColors(0.08f);
		public static SurfaceColors Surface3 { get; } = new SurfaceColors(0.11f);
		public static SurfaceColors Surface4 { get; } = new SurfaceColors(0.12f);
		public static SurfaceColors Surface5 { get; } = new SurfaceColors(0.14f);

		public int GetColor(Context context)
		{
			var theme = context.Theme;
			int Resolve(string name)
			{
				if (!theme.TryGetAttribute(name, out var raw)) throw new Java.Lang.IllegalArgumentException($"The theme requires a value for {name}");
				var value = Resources.Resolve(raw, theme);
				return global::Android.Graphics.Color.ParseColor(value).ToArgb;
			}
			var surface = Resolve("colorSurface");
			return _overlay == 0 ? surface : Color.MaterialColors.Layer(surface, Resolve("colorPrimary"), _overlay);
		}
	}
}

namespace Google.Android.Material.Slider
{
	[Register("com/google/android/material/slider/BaseOnChangeListener")]
	public interface IBaseOnChangeListener : IJavaObject
	{
		void OnValueChange(Java.Lang.Object slider, float value, bool fromUser);
	}

	/// <summary>A value within [ValueFrom, ValueTo], in steps; listeners hear of every change, with whether the user made it.</summary>
	[Register("com/google/android/material/slider/Slider")]
	public class Slider : View
	{
		private readonly List<IBaseOnChangeListener> _listeners = new List<IBaseOnChangeListener>();
		private float _value;

		public Slider(Context context) : this(context, null) { }
		public Slider(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
		public Slider(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			ValueFrom = attrs?.GetAttributeFloatValue(XmlAttributeSet.AndroidNamespace, "valueFrom", 0f) ?? 0f;
			ValueTo = attrs?.GetAttributeFloatValue(XmlAttributeSet.AndroidNamespace, "valueTo", 1f) ?? 1f;
			_value = ValueFrom;
		}
		protected Slider(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public float ValueFrom { get; set; }
		public float ValueTo { get; set; } = 1f;
		public float StepSize { get; set; }

		public float Value
		{
			get => _value;
			set => SetValue(value, false);
		}

		/// <summary>What a drag by the user does.</summary>
		public void SetValueFromUser(float value) => SetValue(value, true);

		private void SetValue(float value, bool fromUser)
		{
			if (value < ValueFrom || value > ValueTo) throw new Java.Lang.IllegalStateException($"Slider value({value}) must be greater or equal to valueFrom({ValueFrom}), and lower or equal to valueTo({ValueTo})");
			// A value between steps is rounded to the nearest step here. For example, with
			// ValueFrom 0 and StepSize 0.5, a value of 0.7 becomes 0.5. The Material library does
			// not round: it throws an IllegalStateException for a value that is not ValueFrom plus
			// a whole multiple of StepSize.
			if (StepSize > 0) value = ValueFrom + (float)Math.Round((value - ValueFrom) / StepSize) * StepSize;
			if (value == _value) return;
			_value = value;
			Invalidate();
			foreach (var l in _listeners.ToList()) l.OnValueChange(this, value, fromUser);
		}

		public void AddOnChangeListener(IBaseOnChangeListener listener) => _listeners.Add(listener);
		public void RemoveOnChangeListener(IBaseOnChangeListener listener) => _listeners.Remove(listener);
		public void ClearOnChangeListeners() => _listeners.Clear();
	}
}

namespace Google.Android.Material.Tabs
{
	/// <summary>A row of tabs, one selected; listeners hear of selection. Each tab shows as a view in the row (its text,
	/// or its custom view), and a click on it selects the tab.</summary>
	[Register("com/google/android/material/tabs/TabLayout")]
	public class TabLayout : HorizontalScrollView
	{
		private readonly List<Tab> _tabs = new List<Tab>();
		private readonly List<IOnTabSelectedListener> _listeners = new List<IOnTabSelectedListener>();
		private Tab _selected;
		private LinearLayout _strip;

		public TabLayout(Context context) : base(context) { AddStrip(); }
		public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { AddStrip(); }
		protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		private void AddStrip()
		{
			_strip = new LinearLayout(Context) { Orientation = global::Android.Widget.Orientation.Horizontal };
			AddView(_strip);
		}

		public int TabCount => _tabs.Count;
		public int SelectedTabPosition => _selected?.Position ?? -1;
		public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;
		public Tab NewTab() => new Tab(this);

		public event EventHandler<TabSelectedEventArgs> TabSelected;
		public event EventHandler<TabUnselectedEventArgs> TabUnselected;
		public event EventHandler<TabReselectedEventArgs> TabReselected;

		public void AddOnTabSelectedListener(IOnTabSelectedListener listener) => _listeners.Add(listener);
		public void RemoveOnTabSelectedListener(IOnTabSelectedListener listener) => _listeners.Remove(listener);

		public void AddTab(Tab tab) => AddTab(tab, _tabs.Count == 0);
		public void AddTab(Tab tab, bool setSelected)
		{
			_tabs.Add(tab);
			_strip?.AddView(tab.View);
			if (setSelected) SelectTab(tab);
		}

		public void RemoveAllTabs()
		{
			_tabs.Clear();
			_strip?.RemoveAllViews();
			_selected = null;
		}

		public void SelectTab(Tab tab)
		{
			if (tab == _selected)
			{
				if (tab != null)
				{
					foreach (var l in _listeners.ToList()) l.OnTabReselected(tab);
					TabReselected?.Invoke(this, new TabReselectedEventArgs(tab));
				}
				return;
			}
			var old = _selected;
			_selected = tab;
			if (old != null) old.View.Selected = false;
			if (tab != null) tab.View.Selected = true;
			if (old != null)
			{
				foreach (var l in _listeners.ToList()) l.OnTabUnselected(old);
				TabUnselected?.Invoke(this, new TabUnselectedEventArgs(old));
			}
			if (tab != null)
			{
				foreach (var l in _listeners.ToList()) l.OnTabSelected(tab);
				TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
			}
		}

		public sealed class Tab : Java.Lang.Object
		{
			private readonly TabLayout _parent;
			internal Tab(TabLayout parent) { _parent = parent; View = new TabView(parent.Context, this); }

			public string Text { get; private set; }
			public Drawable Icon { get; private set; }
			public View CustomView { get; private set; }
			public Java.Lang.Object Tag { get; set; }
			public TabView View { get; }
			public int Position => _parent._tabs.IndexOf(this);
			public bool IsSelected => _parent._selected == this;

			public Tab SetText(string text) { Text = text; View.Update(); return this; }
			public Tab SetText(int resId) => SetText(_parent.Resources.GetString(resId));
			/// <summary>
			/// The icon is stored but the tab's view never shows it, because TabView displays only
			/// the text or the custom view. The Material library draws the icon in the tab.
			/// </summary>
			public Tab SetIcon(Drawable icon) { Icon = icon; return this; }
			public Tab SetIcon(int resId) { Icon = _parent.Resources.GetDrawable(resId, _parent.Context?.Theme); return this; }
			public Tab SetCustomView(View view) { CustomView = view; View.Update(); return this; }
			public void Select() => _parent.SelectTab(this);
		}

		/// <summary>A tab in the row: its custom view, else its text; a click selects it.</summary>
		public sealed class TabView : LinearLayout
		{
			private readonly Tab _tab;
			private readonly global::Android.Widget.TextView _text;

			internal TabView(Context context, Tab tab) : base(context)
			{
				_tab = tab;
				_text = new global::Android.Widget.TextView(context);
				AddView(_text);
				Click += (_, _) => _tab.Select();
			}

			internal void Update()
			{
				RemoveAllViews();
				_text.Text = _tab.Text;
				AddView(_tab.CustomView ?? _text);
			}
		}

		public interface IOnTabSelectedListener : IJavaObject
		{
			void OnTabSelected(Tab tab);
			void OnTabUnselected(Tab tab);
			void OnTabReselected(Tab tab);
		}

		public class TabSelectedEventArgs : EventArgs { public TabSelectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }
		public class TabUnselectedEventArgs : EventArgs { public TabUnselectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }
		public class TabReselectedEventArgs : EventArgs { public TabReselectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }
	}

	/// <summary>Keeps a tab layout's tabs in step with a ViewPager2: one tab a page, configured by the strategy; selecting either selects the other.</summary>
	public sealed class TabLayoutMediator : Java.Lang.Object
	{
		private readonly TabLayout _tabLayout;
		private readonly AndroidX.ViewPager2.Widget.ViewPager2 _viewPager;
		private readonly ITabConfigurationStrategy _strategy;
		private PageCallback _pageCallback;
		private Listener _tabListener;

		public TabLayoutMediator(TabLayout tabLayout, AndroidX.ViewPager2.Widget.ViewPager2 viewPager, ITabConfigurationStrategy tabConfigurationStrategy)
		{
			_tabLayout = tabLayout;
			_viewPager = viewPager;
			_strategy = tabConfigurationStrategy;
		}

		public bool IsAttached { get; private set; }

		public void Attach()
		{
			if (IsAttached) throw new Java.Lang.IllegalStateException("TabLayoutMediator is already attached");
			if (_viewPager.Adapter == null) throw new Java.Lang.IllegalStateException("TabLayoutMediator attached before ViewPager2 has an adapter");
			IsAttached = true;
			_pageCallback = new PageCallback(_tabLayout);
			_viewPager.RegisterOnPageChangeCallback(_pageCallback);
			_tabListener = new Listener(_viewPager);
			_tabLayout.AddOnTabSelectedListener(_tabListener);
			Populate();
		}

		public void Detach()
		{
			if (!IsAttached) return;
			_viewPager.UnregisterOnPageChangeCallback(_pageCallback);
			_tabLayout.RemoveOnTabSelectedListener(_tabListener);
			IsAttached = false;
		}

		/// <summary>
		/// Tabs are built only once, when Attach runs, so later changes to the adapter's items
		/// leave the tabs as they are. By default the Material library watches the adapter and
		/// builds the tabs again when its data changes.
		/// </summary>
		private void Populate()
		{
			_tabLayout.RemoveAllTabs();
			var count = _viewPager.Adapter.ItemCount;
			for (var i = 0; i < count; i++)
			{
				var tab = _tabLayout.NewTab();
				_strategy.OnConfigureTab(tab, i);
				_tabLayout.AddTab(tab, false);
			}
			if (count > 0) _tabLayout.SelectTab(_tabLayout.GetTabAt(Math.Min(_viewPager.CurrentItem, count - 1)));
		}

		public interface ITabConfigurationStrategy : IJavaObject
		{
			void OnConfigureTab(TabLayout.Tab tab, int position);
		}

		private sealed class PageCallback : AndroidX.ViewPager2.Widget.ViewPager2.OnPageChangeCallback
		{
			private readonly TabLayout _tabs;
			public PageCallback(TabLayout tabs) { _tabs = tabs; }
			public override void OnPageSelected(int position) => _tabs.SelectTab(_tabs.GetTabAt(position));
		}

		private sealed class Listener : Java.Lang.Object, TabLayout.IOnTabSelectedListener
		{
			private readonly AndroidX.ViewPager2.Widget.ViewPager2 _pager;
			public Listener(AndroidX.ViewPager2.Widget.ViewPager2 pager) { _pager = pager; }
			public void OnTabSelected(TabLayout.Tab tab) => _pager.SetCurrentItem(tab.Position, true);
			public void OnTabUnselected(TabLayout.Tab tab) { }
			public void OnTabReselected(TabLayout.Tab tab) { }
		}
	}
}

namespace Google.Android.Material.Dialog
{
	public class MaterialAlertDialogBuilder : AndroidX.AppCompat.App.AlertDialog.Builder
	{
		public MaterialAlertDialogBuilder(Context context) : base(context) { }
		public MaterialAlertDialogBuilder(Context context, int overrideThemeResId) : base(context, overrideThemeResId) { }

		public override AndroidX.AppCompat.App.AlertDialog.Builder SetTitle(string title) => base.SetTitle(title);
	}
}

namespace Google.Android.Material.BottomSheet
{
	/// <summary>A sheet at the bottom: hidden, collapsed (to the peek height) or expanded; callbacks hear of each state.</summary>
	public class BottomSheetBehavior : AndroidX.CoordinatorLayout.Widget.CoordinatorLayout.Behavior
	{
		public const int StateDragging = 1;
		public const int StateSettling = 2;
		public const int StateExpanded = 3;
		public const int StateCollapsed = 4;
		public const int StateHidden = 5;
		public const int StateHalfExpanded = 6;
		public const int PeekHeightAuto = -1;

		private readonly List<BottomSheetCallback> _callbacks = new List<BottomSheetCallback>();
		private int _state = StateCollapsed;

		public BottomSheetBehavior() { }
		public BottomSheetBehavior(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public int PeekHeight { get; set; } = PeekHeightAuto;
		public bool Hideable { get; set; }
		public bool SkipCollapsed { get; set; }
		public bool Draggable { get; set; } = true;
		public bool FitToContents { get; set; } = true;
		public int MaxHeight { get; set; } = -1;
		public int MaxWidth { get; set; } = -1;

		public int State
		{
			get => _state;
			set
			{
				// Dragging and settling are accepted like any other state here, and the new state
				// takes effect at once, so OnSlide is never called. The Material library throws an
				// IllegalArgumentException when a caller sets the dragging or settling state.
				if (value == StateHidden && !Hideable) return;
				if (value == StateCollapsed && SkipCollapsed) value = StateExpanded;
				if (_state == value) return;
				_state = value;
				foreach (var c in _callbacks.ToList()) c.OnStateChanged(Sheet, value);
			}
		}

		internal View Sheet { get; set; }

		public void AddBottomSheetCallback(BottomSheetCallback callback) => _callbacks.Add(callback);
		public void RemoveBottomSheetCallback(BottomSheetCallback callback) => _callbacks.Remove(callback);

		public static BottomSheetBehavior From(View view)
			=> (view.LayoutParameters as AndroidX.CoordinatorLayout.Widget.CoordinatorLayout.LayoutParams)?.Behavior as BottomSheetBehavior
				?? throw new Java.Lang.IllegalArgumentException("The view is not associated with BottomSheetBehavior");

		public abstract class BottomSheetCallback : Java.Lang.Object
		{
			public abstract void OnStateChanged(View bottomSheet, int newState);
			public abstract void OnSlide(View bottomSheet, float slideOffset);
		}
	}

	/// <summary>A dialog whose content sits in a bottom sheet; hiding the sheet cancels the dialog.</summary>
	public class BottomSheetDialog : AndroidX.AppCompat.App.AppCompatDialog
	{
		private readonly AndroidX.CoordinatorLayout.Widget.CoordinatorLayout _container;
		private readonly FrameLayout _sheet;

		public BottomSheetDialog(Context context) : this(context, 0) { }
		public BottomSheetDialog(Context context, int theme) : base(context, theme)
		{
			_container = new AndroidX.CoordinatorLayout.Widget.CoordinatorLayout(context);
			_sheet = new FrameLayout(context);
			Behavior = new BottomSheetBehavior { Hideable = true };
			Behavior.Sheet = _sheet;
			_container.AddView(_sheet, new AndroidX.CoordinatorLayout.Widget.CoordinatorLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) { Behavior = Behavior, Gravity = GravityFlags.Bottom });
			Behavior.AddBottomSheetCallback(new HideCallback(this));
			base.SetContentView(_container);
		}
		protected BottomSheetDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public BottomSheetBehavior Behavior { get; }
		public bool DismissWithAnimation { get; set; }

		public override void SetContentView(View view)
		{
			_sheet.RemoveAllViews();
			_sheet.AddView(view);
		}

		public override void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, _sheet, false));

		public override void Show()
		{
			if (Behavior.State == BottomSheetBehavior.StateHidden) Behavior.State = BottomSheetBehavior.StateCollapsed;
			base.Show();
		}

		private sealed class HideCallback : BottomSheetBehavior.BottomSheetCallback
		{
			private readonly BottomSheetDialog _dialog;
			public HideCallback(BottomSheetDialog dialog) { _dialog = dialog; }
			public override void OnStateChanged(View bottomSheet, int newState)
			{
				if (newState == BottomSheetBehavior.StateHidden && _dialog.IsShowing) _dialog.Cancel();
			}
			public override void OnSlide(View bottomSheet, float slideOffset) { }
		}
	}

	public class BottomSheetDialogFragment : AndroidX.AppCompat.App.AppCompatDialogFragment
	{
		public BottomSheetDialogFragment() { }
		protected BottomSheetDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public override global::Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new BottomSheetDialog(RequireContext(), Theme);
	}
}

namespace Google.Android.Material.DatePicker
{
	public interface IMaterialPickerOnPositiveButtonClickListener : IJavaObject
	{
		void OnPositiveButtonClick(Java.Lang.Object selection);
	}

	/// <summary>A date picker dialog: its selection is milliseconds since 1970 (UTC); the buttons tell their listeners.</summary>
	public class MaterialDatePicker : DialogFragment
	{
		private readonly List<IMaterialPickerOnPositiveButtonClickListener> _positive = new List<IMaterialPickerOnPositiveButtonClickListener>();
		private readonly List<View.IOnClickListener> _negative = new List<View.IOnClickListener>();
		private readonly List<IDialogInterfaceOnCancelListener> _cancel = new List<IDialogInterfaceOnCancelListener>();
		private readonly List<IDialogInterfaceOnDismissListener> _dismiss = new List<IDialogInterfaceOnDismissListener>();

		public string TitleText { get; private set; }
		public string PositiveButtonText { get; private set; }
		public string NegativeButtonText { get; private set; }
		public Java.Lang.Long Selection { get; private set; }
		public string HeaderText => Selection == null ? null : DateTimeOffset.FromUnixTimeMilliseconds(Selection.LongValue()).UtcDateTime.ToString("d");

		public bool AddOnPositiveButtonClickListener(IMaterialPickerOnPositiveButtonClickListener listener) { _positive.Add(listener); return true; }
		public bool AddOnNegativeButtonClickListener(View.IOnClickListener listener) { _negative.Add(listener); return true; }
		public bool AddOnCancelListener(IDialogInterfaceOnCancelListener listener) { _cancel.Add(listener); return true; }
		public bool AddOnDismissListener(IDialogInterfaceOnDismissListener listener) { _dismiss.Add(listener); return true; }
		public void ClearOnPositiveButtonClickListeners() => _positive.Clear();

		/// <summary>What the user does: picks a day (milliseconds since 1970 UTC).</summary>
		public void Select(long utcMilliseconds) => Selection = new Java.Lang.Long(utcMilliseconds);

		/// <summary>What it shows, as its text input mode does: the title, the day (yyyy-MM-dd) and the buttons; OK picks the day typed.</summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var day = new TextField.TextInputEditText(RequireContext()) { Text = Selection == null ? null : DateTimeOffset.FromUnixTimeMilliseconds(Selection.LongValue()).UtcDateTime.ToString("yyyy-MM-dd") };
			return TimePicker.PickerViews.Create(RequireContext(), TitleText, new[] { ("yyyy-MM-dd", (EditText)day) }, NegativeButtonText, PerformNegativeButtonClick, PositiveButtonText, () =>
			{
				if (DateTime.TryParseExact(day.Text, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var picked))
					Select(new DateTimeOffset(picked, TimeSpan.Zero).ToUnixTimeMilliseconds());
				PerformPositiveButtonClick();
			});
		}

		/// <summary>A tap on the positive button: the listeners get the selection, then the picker is dismissed.</summary>
		public void PerformPositiveButtonClick()
		{
			foreach (var l in _positive.ToList()) l.OnPositiveButtonClick(Selection);
			Dismiss();
		}

		public void PerformNegativeButtonClick()
		{
			// Each listener gets a new button that carries only the negative text and is not in
			// the dialog's views. The Material library passes the button that was actually tapped.
			// The positive listeners of MaterialTimePicker get a button made the same way.
			foreach (var l in _negative.ToList()) l.OnClick(new global::Android.Widget.Button(RequireContext()) { Text = NegativeButtonText });
			Dismiss();
		}

		public override void OnCancel(IDialogInterface dialog)
		{
			foreach (var l in _cancel.ToList()) l.OnCancel(dialog);
			base.OnCancel(dialog);
		}

		public override void OnDismiss(IDialogInterface dialog)
		{
			foreach (var l in _dismiss.ToList()) l.OnDismiss(dialog);
			base.OnDismiss(dialog);
		}

		public sealed class Builder : Java.Lang.Object
		{
			private readonly MaterialDatePicker _picker = new MaterialDatePicker();

			public static Builder DatePicker() => new Builder();

			public Builder SetTitleText(string text) { _picker.TitleText = text; return this; }
			public Builder SetPositiveButtonText(string text) { _picker.PositiveButtonText = text; return this; }
			public Builder SetNegativeButtonText(string text) { _picker.NegativeButtonText = text; return this; }
			public Builder SetSelection(Java.Lang.Object selection) { _picker.Selection = selection as Java.Lang.Long ?? (selection is Java.Lang.Number n ? new Java.Lang.Long(n.LongValue()) : null); return this; }
			public Builder SetSelection(long selection) { _picker.Selection = new Java.Lang.Long(selection); return this; }
			public MaterialDatePicker Build() => _picker;
		}
	}
}

namespace Google.Android.Material.TimePicker
{
	/// <summary>The views of a picker dialog: its title, each field under its hint, then its two buttons.</summary>
	internal static class PickerViews
	{
		public static View Create(Context context, string title, (string Hint, EditText Edit)[] fields, string negative, Action onNegative, string positive, Action onPositive)
		{
			var layout = new LinearLayout(context) { Orientation = global::Android.Widget.Orientation.Vertical };
			layout.AddView(new global::Android.Widget.TextView(context) { Text = title });
			foreach (var (hint, edit) in fields)
			{
				var field = new TextField.TextInputLayout(context) { Hint = hint };
				field.AddView(edit);
				layout.AddView(field);
			}

			foreach (var (text, action) in new[] { (negative, onNegative), (positive, onPositive) })
			{
				var button = new global::Android.Widget.Button(context) { Text = text };
				button.Click += (_, _) => action();
				layout.AddView(button);
			}

			return layout;
		}
	}

	public static class TimeFormat
	{
		public const int Clock12h = 0;
		public const int Clock24h = 1;
	}

	/// <summary>A time picker dialog: hour and minute, and two buttons whose listeners get the clicked button.</summary>
	public class MaterialTimePicker : DialogFragment
	{
		private readonly List<View.IOnClickListener> _positive = new List<View.IOnClickListener>();
		private readonly List<View.IOnClickListener> _negative = new List<View.IOnClickListener>();
		private readonly List<IDialogInterfaceOnCancelListener> _cancel = new List<IDialogInterfaceOnCancelListener>();
		private readonly List<IDialogInterfaceOnDismissListener> _dismiss = new List<IDialogInterfaceOnDismissListener>();
		private int _hour;
		private int _minute;

		public int Hour
		{
			get => _hour;
			set => _hour = Math.Clamp(value, 0, 23);
		}

		public int Minute
		{
			get => _minute;
			set => _minute = Math.Clamp(value, 0, 59);
		}

		public string TitleText { get; private set; }
		public string PositiveButtonText { get; private set; }
		public string NegativeButtonText { get; private set; }
		public int TimeFormat { get; private set; }

		public bool AddOnPositiveButtonClickListener(View.IOnClickListener listener) { _positive.Add(listener); return true; }
		public bool AddOnNegativeButtonClickListener(View.IOnClickListener listener) { _negative.Add(listener); return true; }
		public bool AddOnCancelListener(IDialogInterfaceOnCancelListener listener) { _cancel.Add(listener); return true; }
		public bool AddOnDismissListener(IDialogInterfaceOnDismissListener listener) { _dismiss.Add(listener); return true; }

		/// <summary>What it shows, as its keyboard input mode does: the title, the hour and minute fields and the buttons; OK picks the time typed.</summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// TimeFormat is stored but not used here: the hour is always typed as 0 to 23, with no
			// AM or PM choice. The Material library's 12-hour format shows an AM/PM selector.
			var hour = new TextField.TextInputEditText(RequireContext()) { Text = Hour.ToString("00") };
			var minute = new TextField.TextInputEditText(RequireContext()) { Text = Minute.ToString("00") };
			return PickerViews.Create(RequireContext(), TitleText, new[] { ("Hour", (EditText)hour), ("Minute", minute) }, NegativeButtonText, PerformNegativeButtonClick, PositiveButtonText, () =>
			{
				if (int.TryParse(hour.Text, out var h)) Hour = h;
				if (int.TryParse(minute.Text, out var m)) Minute = m;
				PerformPositiveButtonClick();
			});
		}

		public void PerformPositiveButtonClick()
		{
			var button = new global::Android.Widget.Button(RequireContext()) { Text = PositiveButtonText };
			foreach (var l in _positive.ToList()) l.OnClick(button);
			Dismiss();
		}

		public void PerformNegativeButtonClick()
		{
			var button = new global::Android.Widget.Button(RequireContext()) { Text = NegativeButtonText };
			foreach (var l in _negative.ToList()) l.OnClick(button);
			Dismiss();
		}

		public override void OnCancel(IDialogInterface dialog)
		{
			foreach (var l in _cancel.ToList()) l.OnCancel(dialog);
			base.OnCancel(dialog);
		}

		public override void OnDismiss(IDialogInterface dialog)
		{
			foreach (var l in _dismiss.ToList()) l.OnDismiss(dialog);
			base.OnDismiss(dialog);
		}

		public sealed class Builder : Java.Lang.Object
		{
			private readonly MaterialTimePicker _picker = new MaterialTimePicker();

			public Builder SetTitleText(string text) { _picker.TitleText = text; return this; }
			public Builder SetHour(int hour) { _picker.Hour = hour; return this; }
			public Builder SetMinute(int minute) { _picker.Minute = minute; return this; }
			public Builder SetTimeFormat(int format) { _picker.TimeFormat = format; return this; }
			public Builder SetPositiveButtonText(string text) { _picker.PositiveButtonText = text; return this; }
			public Builder SetNegativeButtonText(string text) { _picker.NegativeButtonText = text; return this; }
			public MaterialTimePicker Build() => _picker;
		}
	}
}
