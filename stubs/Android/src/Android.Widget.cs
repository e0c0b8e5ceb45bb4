// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Java.Lang;
using Math = System.Math;

namespace Android.Widget
{
	public enum Orientation { Horizontal = 0, Vertical = 1 }

	public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }

	public enum ToastLength { Short = 0, Long = 1 }

	public enum ListPopupWindowInputMethodMode { FromFocusable = 0, Needed = 1, NotNeeded = 2 }

	/// <summary>A text view with a checked state (list rows).</summary>
	[Register("android/widget/CheckedTextView")]
	public class CheckedTextView : TextView, ICheckable
	{
		private bool _checked;
		public CheckedTextView(Context context) : base(context) { }
		public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public bool Checked
		{
			get => _checked;
			set
			{
				_checked = value;
				RefreshDrawableState();
			}
		}
		public void Toggle() => Checked = !Checked;
	}


	/// <summary>Stacks its children, each placed by its gravity.</summary>
	[Register("android/widget/FrameLayout")]
	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }
		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
		protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public bool MeasureAllChildren { get; set; }

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			int maxWidth = 0, maxHeight = 0;
			for (var i = 0; i < ChildCount; i++)
			{
				var child = GetChildAt(i);
				if (child.Visibility == ViewStates.Gone && !MeasureAllChildren) continue;
				MeasureChildWithMargins(child, widthMeasureSpec, 0, heightMeasureSpec, 0);
				var lp = child.LayoutParameters as MarginLayoutParams;
				maxWidth = Math.Max(maxWidth, child.MeasuredWidth + (lp?.LeftMargin ?? 0) + (lp?.RightMargin ?? 0));
				maxHeight = Math.Max(maxHeight, child.MeasuredHeight + (lp?.TopMargin ?? 0) + (lp?.BottomMargin ?? 0));
			}
			maxWidth = Math.Max(maxWidth + PaddingLeft + PaddingRight, SuggestedMinimumWidth);
			maxHeight = Math.Max(maxHeight + PaddingTop + PaddingBottom, SuggestedMinimumHeight);
			SetMeasuredDimension(ResolveSize(maxWidth, widthMeasureSpec), ResolveSize(maxHeight, heightMeasureSpec));
		}

		protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
		{
			var width = right - left;
			var height = bottom - top;
			for (var i = 0; i < ChildCount; i++)
			{
				var child = GetChildAt(i);
				if (child.Visibility == ViewStates.Gone) continue;
				var lp = child.LayoutParameters as LayoutParams;
				var margins = child.LayoutParameters as MarginLayoutParams;
				var gravity = Android.Views.Gravity.GetAbsoluteGravity(lp?.Gravity ?? GravityFlags.NoGravity, LayoutDirection);
				var horizontal = (int)gravity & 7;
				var vertical = (int)gravity & 112;
				var w = child.MeasuredWidth;
				var h = child.MeasuredHeight;
				var x = horizontal switch
				{
					1 => PaddingLeft + (width - PaddingLeft - PaddingRight - w) / 2 + (margins?.LeftMargin ?? 0) - (margins?.RightMargin ?? 0),
					5 => width - PaddingRight - w - (margins?.RightMargin ?? 0),
					_ => PaddingLeft + (margins?.LeftMargin ?? 0)
				};
				var y = vertical switch
				{
					16 => PaddingTop + (height - PaddingTop - PaddingBottom - h) / 2 + (margins?.TopMargin ?? 0) - (margins?.BottomMargin ?? 0),
					80 => height - PaddingBottom - h - (margins?.BottomMargin ?? 0),
					_ => PaddingTop + (margins?.TopMargin ?? 0)
				};
				child.Layout(x, y, x + w, y + h);
			}
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source)
			{
				if (source is LayoutParams f) Gravity = f.Gravity;
			}
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
			{
				Gravity = GravityParser.Parse(attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "layout_gravity"));
			}

			public GravityFlags Gravity { get; set; } = GravityFlags.NoGravity;
		}
	}

	internal static class GravityParser
	{
		public static GravityFlags Parse(string value)
		{
			if (string.IsNullOrEmpty(value)) return GravityFlags.NoGravity;
			var result = GravityFlags.NoGravity;
			foreach (var part in value.Split('|'))
			{
				result |= part.Trim() switch
				{
					"top" => GravityFlags.Top, "bottom" => GravityFlags.Bottom, "left" => GravityFlags.Left, "right" => GravityFlags.Right,
					"start" => GravityFlags.Start, "end" => GravityFlags.End, "center" => GravityFlags.Center,
					"center_vertical" => GravityFlags.CenterVertical, "center_horizontal" => GravityFlags.CenterHorizontal,
					"fill" => GravityFlags.Fill, "fill_vertical" => GravityFlags.FillVertical, "fill_horizontal" => GravityFlags.FillHorizontal,
					_ => GravityFlags.NoGravity
				};
			}
			return result;
		}
	}

	/// <summary>Lines its children up in a row or a column; the space left is shared by weight.</summary>
	[Register("android/widget/LinearLayout")]
	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }
		public LinearLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
		public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			if (attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "orientation") == "vertical") Orientation = Orientation.Vertical;
			Gravity = GravityParser.Parse(attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "gravity"));
		}
		protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Orientation Orientation { get; set; } = Orientation.Horizontal;
		public GravityFlags Gravity { get; private set; }
		public void SetGravity(GravityFlags gravity) { Gravity = gravity; RequestLayout(); }
		public float WeightSum { get; set; } = -1;

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => Orientation == Orientation.Horizontal
			? new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
			: new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

		private bool Vertical => Orientation == Orientation.Vertical;

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			int along = 0, across = 0;
			float totalWeight = 0;
			var children = Enumerable.Range(0, ChildCount).Select(GetChildAt).Where(c => c.Visibility != ViewStates.Gone).ToList();
			foreach (var child in children)
			{
				var lp = child.LayoutParameters as LayoutParams;
				totalWeight += lp?.Weight ?? 0;
				MeasureChildWithMargins(child, widthMeasureSpec, Vertical ? 0 : along, heightMeasureSpec, Vertical ? along : 0);
				along += (Vertical ? child.MeasuredHeight + (lp?.TopMargin ?? 0) + (lp?.BottomMargin ?? 0) : child.MeasuredWidth + (lp?.LeftMargin ?? 0) + (lp?.RightMargin ?? 0));
				across = Math.Max(across, Vertical ? child.MeasuredWidth + (lp?.LeftMargin ?? 0) + (lp?.RightMargin ?? 0) : child.MeasuredHeight + (lp?.TopMargin ?? 0) + (lp?.BottomMargin ?? 0));
			}
			var spec = Vertical ? heightMeasureSpec : widthMeasureSpec;
			var padding = Vertical ? PaddingTop + PaddingBottom : PaddingLeft + PaddingRight;
			if (totalWeight > 0 && MeasureSpec.GetMode(spec) == MeasureSpecMode.Exactly)
			{
				var remaining = MeasureSpec.GetSize(spec) - padding - along;
				var weightSum = WeightSum > 0 ? WeightSum : totalWeight;
				foreach (var child in children)
				{
					var lp = child.LayoutParameters as LayoutParams;
					if (lp == null || lp.Weight <= 0) continue;
					var share = (int)(remaining * lp.Weight / weightSum);
					var size = Math.Max(0, (Vertical ? child.MeasuredHeight : child.MeasuredWidth) + share);
					if (Vertical) child.Measure(MeasureSpec.MakeMeasureSpec(child.MeasuredWidth, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.Exactly));
					else child.Measure(MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(child.MeasuredHeight, MeasureSpecMode.Exactly));
				}
				along = MeasureSpec.GetSize(spec) - padding;
			}
			var width = (Vertical ? across : along) + PaddingLeft + PaddingRight;
			var height = (Vertical ? along : across) + PaddingTop + PaddingBottom;
			SetMeasuredDimension(ResolveSize(Math.Max(width, SuggestedMinimumWidth), widthMeasureSpec), ResolveSize(Math.Max(height, SuggestedMinimumHeight), heightMeasureSpec));
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			var position = Vertical ? PaddingTop : PaddingLeft;
			for (var i = 0; i < ChildCount; i++)
			{
				var child = GetChildAt(i);
				if (child.Visibility == ViewStates.Gone) continue;
				var lp = child.LayoutParameters as LayoutParams;
				var gravity = (int)Android.Views.Gravity.GetAbsoluteGravity(lp != null && lp.Gravity != GravityFlags.NoGravity ? lp.Gravity : this.Gravity, LayoutDirection);
				if (Vertical)
				{
					position += lp?.TopMargin ?? 0;
					var x = (gravity & 7) switch
					{
						1 => (r - l - child.MeasuredWidth) / 2,
						5 => r - l - PaddingRight - child.MeasuredWidth - (lp?.RightMargin ?? 0),
						_ => PaddingLeft + (lp?.LeftMargin ?? 0)
					};
					child.Layout(x, position, x + child.MeasuredWidth, position + child.MeasuredHeight);
					position += child.MeasuredHeight + (lp?.BottomMargin ?? 0);
				}
				else
				{
					position += lp?.LeftMargin ?? 0;
					var y = (gravity & 112) switch
					{
						16 => (b - t - child.MeasuredHeight) / 2,
						80 => b - t - PaddingBottom - child.MeasuredHeight - (lp?.BottomMargin ?? 0),
						_ => PaddingTop + (lp?.TopMargin ?? 0)
					};
					child.Layout(position, y, position + child.MeasuredWidth, y + child.MeasuredHeight);
					position += child.MeasuredWidth + (lp?.RightMargin ?? 0);
				}
			}
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source)
			{
				if (source is LayoutParams l) { Weight = l.Weight; Gravity = l.Gravity; }
			}
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
			{
				Weight = attrs.GetAttributeFloatValue(XmlAttributeSet.AndroidNamespace, "layout_weight", 0);
				Gravity = GravityParser.Parse(attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "layout_gravity"));
			}

			public float Weight { get; set; }
			public GravityFlags Gravity { get; set; } = GravityFlags.NoGravity;
		}
	}

	/// <summary>
	/// Derives from FrameLayout here, so relative rules such as layout_below or alignParentBottom
	/// are ignored and children are stacked by gravity, unlike Android's RelativeLayout.
	/// </summary>
	[Register("android/widget/RelativeLayout")]
	public class RelativeLayout : FrameLayout
	{
		public RelativeLayout(Context context) : base(context) { }
		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	/// <summary>A vertical scroller of one child.</summary>
	[Register("android/widget/ScrollView")]
	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context) { }
		public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>
		/// Stored only; Android's ScrollView stretches a shorter child to fill the viewport when
		/// this is true.
		/// </summary>
		public bool FillViewport { get; set; }
		public bool SmoothScrollingEnabled { get; set; } = true;

		private int MaxScroll => ChildCount == 0 ? 0 : Math.Max(0, GetChildAt(0).Height - (Height - PaddingTop - PaddingBottom));

		public override void ScrollTo(int x, int y) => base.ScrollTo(x, Math.Clamp(y, 0, MaxScroll));
		/// <summary>
		/// Jumps at once; Android animates the scroll.
		/// </summary>
		public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
		public void SmoothScrollBy(int dx, int dy) => ScrollTo(ScrollX + dx, ScrollY + dy);
		public bool FullScroll(FocusSearchDirection direction)
		{
			ScrollTo(ScrollX, direction == FocusSearchDirection.Down ? MaxScroll : 0);
			return true;
		}
		public override bool CanScrollVertically(int direction) => direction < 0 ? ScrollY > 0 : ScrollY < MaxScroll;

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
			if (ChildCount == 0) return;
			var child = GetChildAt(0);
			child.Measure(MeasureSpec.MakeMeasureSpec(MeasuredWidth - PaddingLeft - PaddingRight, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
		}
	}

	/// <summary>A horizontal scroller of one child.</summary>
	[Register("android/widget/HorizontalScrollView")]
	public class HorizontalScrollView : FrameLayout
	{
		public HorizontalScrollView(Context context) : base(context) { }
		public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		private int MaxScroll => ChildCount == 0 ? 0 : Math.Max(0, GetChildAt(0).Width - (Width - PaddingLeft - PaddingRight));

		public override void ScrollTo(int x, int y) => base.ScrollTo(Math.Clamp(x, 0, MaxScroll), y);
		/// <summary>
		/// As in ScrollView here, the smooth scrolls jump at once instead of animating as they do
		/// on Android.
		/// </summary>
		public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
		public void SmoothScrollBy(int dx, int dy) => ScrollTo(ScrollX + dx, ScrollY + dy);
		public override bool CanScrollHorizontally(int direction) => direction < 0 ? ScrollX > 0 : ScrollX < MaxScroll;

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
			if (ChildCount == 0) return;
			GetChildAt(0).Measure(MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified), MeasureSpec.MakeMeasureSpec(MeasuredHeight - PaddingTop - PaddingBottom, MeasureSpecMode.Exactly));
		}
	}

	/// <summary>Text, with its listeners; measured at 0.55 em a character.</summary>
	[Register("android/widget/TextView")]
	public class TextView : View
	{
		private ICharSequence _text = new Java.Lang.String(string.Empty);
		private readonly List<ITextWatcher> _watchers = new List<ITextWatcher>();
		private IInputFilter[] _filters = Array.Empty<IInputFilter>();
		private bool _settingText;

		public TextView(Context context) : this(context, null) { }
		public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
		public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
		public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			if (attrs == null) return;
			string A(string name) => attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, name);
			if (A("text") is { } text) _text = new Java.Lang.String(Attr(text) ?? string.Empty);
			if (A("hint") is { } hint) Hint = Attr(hint);
			if (A("textSize") is { } size) TextSize = Dimension(size);
			if (A("textColor") is { } color && Attr(color) is { } c && c.StartsWith("#", StringComparison.Ordinal)) CurrentTextColor = Color.ParseColor(c);
			if (A("gravity") is { } gravity) Gravity = GravityParser.Parse(gravity);
			if (A("maxLines") is { } maxLines && int.TryParse(maxLines, out var m)) MaxLines = m;
			if (A("singleLine") == "true") MaxLines = 1;
			if (A("textStyle") is { } style) Typeface = Typeface.DefaultFromStyle(style.Contains("bold") && style.Contains("italic") ? TypefaceStyle.BoldItalic : style.Contains("bold") ? TypefaceStyle.Bold : style.Contains("italic") ? TypefaceStyle.Italic : TypefaceStyle.Normal);
			if (A("maxLength") is { } maxLength && int.TryParse(maxLength, out var max)) _filters = new IInputFilter[] { new InputFilterLengthFilter(max) };
		}
		protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

		public string Text
		{
			get => _text?.ToString() ?? string.Empty;
			set => SetText(new Java.Lang.String(value ?? string.Empty), BufferType.Normal);
		}

		public ICharSequence TextFormatted
		{
			get => _text;
			set => SetText(value, BufferType.Normal);
		}

		public IEditable EditableText => _text as IEditable;

		public void SetText(string text, BufferType type) => SetText(new Java.Lang.String(text ?? string.Empty), type);
		public void SetText(int resid) => Text = Resources.GetString(resid);
		public void Append(string text) => Text = Text + text;

		/// <summary>Filters, stores and reports the text: BeforeTextChanged, TextChanged and AfterTextChanged with their watchers.</summary>
		public virtual void SetText(ICharSequence text, BufferType type)
		{
			text ??= new Java.Lang.String(string.Empty);
			foreach (var filter in _filters)
			{
				var filtered = filter.FilterFormatted(text, 0, text.Length(), new SpannedString(string.Empty), 0, 0);
				if (filtered != null) text = filtered;
			}
			var old = _text?.ToString() ?? string.Empty;
			var next = text.ToString();
			if (UsesEditable) text = text as IEditable ?? new SpannableStringBuilder(text);
			else if (type == BufferType.Spannable && text is not ISpannable) text = new SpannableString(text);
			SendBeforeTextChanged(old, 0, old.Length, next.Length);
			DetachEditable();
			_text = text;
			AttachEditable();
			SendOnTextChanged(text, 0, old.Length, next.Length);
			SendAfterTextChanged();
			RequestLayout();
			Invalidate();
		}

		/// <summary>EditText keeps an editable buffer whose edits are reported like SetText.</summary>
		protected virtual bool UsesEditable => false;

		private void AttachEditable()
		{
			if (_text is SpannableStringBuilder builder) builder.Changed += OnEditableChanged;
		}

		private void DetachEditable()
		{
			if (_text is SpannableStringBuilder builder) builder.Changed -= OnEditableChanged;
		}

		private void OnEditableChanged(object sender, SpannableStringBuilder.ChangeEventArgs e)
		{
			if (e.Before) SendBeforeTextChanged(e.OldText, e.Start, e.Removed, e.Added);
			else
			{
				SendOnTextChanged(_text, e.Start, e.Removed, e.Added);
				SendAfterTextChanged();
				RequestLayout();
				Invalidate();
			}
		}

		private void SendBeforeTextChanged(string old, int start, int count, int after)
		{
			var seq = new Java.Lang.String(old);
			foreach (var w in _watchers.ToList()) w.BeforeTextChanged(seq, start, count, after);
			BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(seq, start, count, after));
		}

		private void SendOnTextChanged(ICharSequence text, int start, int before, int count)
		{
			foreach (var w in _watchers.ToList()) w.OnTextChanged(text, start, before, count);
			TextChanged?.Invoke(this, new TextChangedEventArgs(text, start, before, count));
		}

		private void SendAfterTextChanged()
		{
			var editable = _text as IEditable ?? new SpannableStringBuilder(_text);
			foreach (var w in _watchers.ToList()) w.AfterTextChanged(editable);
			AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
		}

		public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
		public event EventHandler<TextChangedEventArgs> TextChanged;
		public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
		public event EventHandler<EditorActionEventArgs> EditorAction;

		public void AddTextChangedListener(ITextWatcher watcher) => _watchers.Add(watcher);
		public void RemoveTextChangedListener(ITextWatcher watcher) => _watchers.Remove(watcher);

		/// <summary>What the keyboard's action key does: the EditorAction handlers, then the listener.</summary>
		public virtual void OnEditorAction(Android.Views.InputMethods.ImeAction actionCode)
		{
			var args = new EditorActionEventArgs(false, actionCode, null);
			EditorAction?.Invoke(this, args);
			// If no handler marks the action handled and no listener is set, nothing further
			// happens here. Android then moves focus for Next or hides the keyboard for Done.
			if (!args.Handled) _editorActionListener?.OnEditorAction(this, actionCode, null);
		}

		private IOnEditorActionListener _editorActionListener;
		public void SetOnEditorActionListener(IOnEditorActionListener l) => _editorActionListener = l;

		public string Hint { get; set; }

		/// <summary>The error shown on the field (null when none).</summary>
		public virtual string Error { get; set; }
		public ICharSequence HintFormatted { get => Hint == null ? null : new Java.Lang.String(Hint); set => Hint = value?.ToString(); }
		public void SetHint(int resid) => Hint = Resources.GetString(resid);
		public float TextSize { get; set; } = 14f;
		public void SetTextSize(ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);
		public Color CurrentTextColor { get; private set; } = Color.Black;
		public ColorStateList TextColors { get; private set; }
		public Color CurrentHintTextColor { get; private set; } = Color.Gray;
		public void SetTextColor(Color color) { CurrentTextColor = color; TextColors = ColorStateList.ValueOf(color); Invalidate(); }
		public void SetTextColor(ColorStateList colors) { TextColors = colors; CurrentTextColor = new Color(colors.DefaultColor); Invalidate(); }
		public void SetHintTextColor(Color color) => CurrentHintTextColor = color;
		public void SetHintTextColor(ColorStateList colors) => CurrentHintTextColor = new Color(colors.DefaultColor);
		public Color LinkTextColor { get; private set; }
		public void SetLinkTextColor(Color color) => LinkTextColor = color;
		public Typeface Typeface { get; set; } = Typeface.Default;
		public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);
		public void SetTypeface(Typeface tf) => Typeface = tf;
		public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;
		public int MaxLines { get; set; } = int.MaxValue;
		public void SetMaxLines(int maxLines) => MaxLines = maxLines;
		public void SetSingleLine(bool singleLine) => MaxLines = singleLine ? 1 : int.MaxValue;
		public void SetLines(int lines) => MaxLines = lines;
		/// <summary>
		/// Counts newline-separated paragraphs, never fewer than one. Android counts the wrapped
		/// lines of the current layout and gives 0 before layout.
		/// </summary>
		public int LineCount => Math.Max(1, Text.Split('\n').Length);
		public int LineHeight => (int)Math.Ceiling(TextSize * 1.2f);
		public TextUtils.TruncateAt Ellipsize { get; set; }
		public virtual InputTypes InputType { get; set; } = InputTypes.ClassText;
		public Android.Views.InputMethods.ImeAction ImeOptions { get; set; }
		public int TextAppearance { get; private set; }
		/// <summary>
		/// Only the resource id is recorded; Android applies the style's text size, color and
		/// typeface.
		/// </summary>
		public void SetTextAppearance(int resId) => TextAppearance = resId;
		public void SetTextAppearance(Context context, int resId) => TextAppearance = resId;
		public IMovementMethod MovementMethod { get; set; }
		public ITransformationMethod TransformationMethod { get; set; }
		public bool LinksClickable { get; set; } = true;
		public bool CursorVisible { get; private set; } = true;
		public void SetCursorVisible(bool visible) => CursorVisible = visible;
		public void SetAllCaps(bool allCaps) => AllCaps = allCaps;
		public bool AllCaps { get; private set; }
		/// <summary>
		/// These equal the plain padding here; Android adds the size and padding of any compound
		/// drawable on that side.
		/// </summary>
		public int TotalPaddingTop => PaddingTop;
		public int TotalPaddingLeft => PaddingLeft;
		public int TotalPaddingBottom => PaddingBottom;
		public int TotalPaddingRight => PaddingRight;
		/// <summary>
		/// Both do nothing here, so measuring ignores font padding and extra line spacing, which
		/// Android applies.
		/// </summary>
		public void SetIncludeFontPadding(bool includePad) { }
		public void SetLineSpacing(float add, float mult) { }
		public Drawable[] GetCompoundDrawables() => _compound.ToArray();
		private readonly Drawable[] _compound = new Drawable[4];
		/// <summary>
		/// The drawables are only stored here; they are neither measured nor drawn, unlike Android.
		/// </summary>
		public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
		{
			_compound[0] = left; _compound[1] = top; _compound[2] = right; _compound[3] = bottom;
		}
		public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
		{
			Drawable D(int id) => id == 0 ? null : Resources.GetDrawable(id, Context?.Theme);
			SetCompoundDrawablesWithIntrinsicBounds(D(left), D(top), D(right), D(bottom));
		}
		public int CompoundDrawablePadding { get; set; }

		public IInputFilter[] GetFilters() => _filters.ToArray();
		public virtual void SetFilters(IInputFilter[] filters) => _filters = filters?.ToArray() ?? Array.Empty<IInputFilter>();

		public TextPaint Paint => new TextPaint { TextSize = TextSize, Color = CurrentTextColor };

		/// <summary>The text's lines as the view lays them out (one line per paragraph).</summary>
		public Layout Layout => new Layout(Text, Paint);

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			var lines = Text.Length == 0 && Hint != null ? Hint.Split('\n') : Text.Split('\n');
			var shown = lines.Take(Math.Max(1, MaxLines)).ToList();
			var width = (int)Math.Ceiling(shown.Max(l => l.Length) * TextSize * 0.55f) + PaddingLeft + PaddingRight;
			// Lines are never wrapped to the width. A long line only widens the measure, while
			// Android breaks it to fit the width it is given.
			var height = (int)Math.Ceiling(shown.Count * TextSize * 1.2f) + PaddingTop + PaddingBottom;
			SetMeasuredDimension(ResolveSize(Math.Max(width, SuggestedMinimumWidth), widthMeasureSpec), ResolveSize(Math.Max(height, SuggestedMinimumHeight), heightMeasureSpec));
		}

		protected override void OnDraw(Canvas canvas)
		{
			var y = PaddingTop + TextSize;
			foreach (var line in (Text.Length == 0 ? Hint ?? string.Empty : Text).Split('\n').Take(Math.Max(1, MaxLines)))
			{
				// Each line is drawn at the left padding. Gravity, Ellipsize and Typeface are not
				// applied here as they are on Android.
				canvas.DrawText(line, PaddingLeft, y, Paint);
				y += TextSize * 1.2f;
			}
		}

		public interface IOnEditorActionListener : IJavaObject
		{
			bool OnEditorAction(TextView v, Android.Views.InputMethods.ImeAction actionId, KeyEvent e);
		}

		public class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, KeyEvent e)
			{
				Handled = handled;
				ActionId = actionId;
				Event = e;
			}
			public bool Handled { get; set; }
			public Android.Views.InputMethods.ImeAction ActionId { get; }
			public KeyEvent Event { get; }
		}
	}

	/// <summary>Editable text: edits of its buffer raise the text events; the selection is kept.</summary>
	[Register("android/widget/EditText")]
	public class EditText : TextView
	{
		public EditText(Context context) : this(context, null) { }
		public EditText(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
		public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Focusable = true;
			FocusableInTouchMode = true;
			Clickable = true;
			if (!(TextFormatted is IEditable)) SetText(TextFormatted, BufferType.Editable);
		}
		protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		protected override bool UsesEditable => true;

		public int SelectionStart { get; private set; }
		public int SelectionEnd { get; private set; }

		public void SetSelection(int index) => SetSelection(index, index);

		public void SetSelection(int start, int stop)
		{
			var length = Text.Length;
			// Throws .NET's IndexOutOfRangeException; Android throws
			// java.lang.IndexOutOfBoundsException, which reaches C# as
			// Java.Lang.IndexOutOfBoundsException.
			if (start < 0 || start > length || stop < 0 || stop > length) throw new IndexOutOfRangeException($"setSpan ({start} ... {stop}) ends beyond length {length}");
			SelectionStart = start;
			SelectionEnd = stop;
		}

		public void SelectAll() => SetSelection(0, Text.Length);

		public IEditable Text2 => EditableText;

		public override void SetText(ICharSequence text, BufferType type)
		{
			base.SetText(text, BufferType.Editable);
			if (SelectionStart > Text.Length || SelectionEnd > Text.Length) SelectionStart = SelectionEnd = Text.Length;
		}
	}

	[Register("android/widget/AutoCompleteTextView")]
	public class AutoCompleteTextView : EditText
	{
		public AutoCompleteTextView(Context context) : base(context) { }
		public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected AutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public IListAdapter Adapter { get; private set; }
		public void SetAdapter(IListAdapter adapter) => Adapter = adapter;
		public int Threshold { get; set; } = 2;
		public bool IsPopupShowing { get; private set; }
		/// <summary>
		/// Only flips IsPopupShowing: no list is shown and the adapter is not filtered, unlike
		/// Android's drop-down.
		/// </summary>
		public void ShowDropDown() => IsPopupShowing = true;
		public void DismissDropDown() => IsPopupShowing = false;
		public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
		internal void RaiseItemClick(int position) => ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, this, position, Adapter?.GetItemId(position) ?? position));
	}

	[Register("android/widget/Button")]
	public class Button : TextView
	{
		public Button(Context context) : this(context, null) { }
		public Button(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
		public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Clickable = true;
			Focusable = true;
		}
		protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	/// <summary>A button with a checked state; a click toggles it.</summary>
	[Register("android/widget/CompoundButton")]
	public abstract class CompoundButton : Button, ICheckable
	{
		private bool _checked;
		private IOnCheckedChangeListener _listener;

		protected CompoundButton(Context context) : this(context, null) { }
		protected CompoundButton(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
		protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			_checked = attrs?.GetAttributeBooleanValue(XmlAttributeSet.AndroidNamespace, "checked", false) ?? false;
		}
		protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public virtual bool Checked
		{
			get => _checked;
			set
			{
				if (_checked == value) return;
				_checked = value;
				RefreshDrawableState();
				Invalidate();
				_listener?.OnCheckedChanged(this, value);
				CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
			}
		}

		public virtual void Toggle() => Checked = !Checked;

		/// <summary>A click toggles the button, so it takes clicks as one with a listener does.</summary>
		public override bool HasOnClickListeners => true;

		public override bool PerformClick()
		{
			Toggle();
			return base.PerformClick();
		}

		public ColorStateList ButtonTintList { get; set; }
		public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener) => _listener = listener;
		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public interface IOnCheckedChangeListener : IJavaObject
		{
			void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
			public bool IsChecked { get; }
		}
	}

	public interface ICheckable : IJavaObject
	{
		bool Checked { get; set; }
		void Toggle();
	}

	[Register("android/widget/CheckBox")]
	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context) { }
		public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	[Register("android/widget/Switch")]
	public class Switch : CompoundButton
	{
		public Switch(Context context) : base(context) { }
		public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	/// <summary>An image: a drawable, a resource id or a bitmap, with its tint and scale type.</summary>
	[Register("android/widget/ImageView")]
	public class ImageView : View
	{
		public ImageView(Context context) : this(context, null) { }
		public ImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
		public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			var src = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "src") ?? attrs?.GetAttributeValue(null, "srcCompat");
			if (src != null && ResourceTable.TryGetIdOfReference(src, out var id)) SetImageResource(id);
		}
		protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public enum ScaleType { Matrix, FitXy, FitStart, FitCenter, FitEnd, Center, CenterCrop, CenterInside }

		public Drawable Drawable { get; private set; }
		public int ImageResource { get; private set; }
		public Bitmap ImageBitmap { get; private set; }
		public ScaleType ImageScaleType { get; private set; } = ScaleType.FitCenter;
		public ColorStateList ImageTintList { get; set; }
		public ColorFilter ColorFilter { get; private set; }
		public bool AdjustViewBounds { get; set; }

		public virtual void SetImageResource(int resId)
		{
			ImageResource = resId;
			ImageBitmap = null;
			Drawable = resId == 0 ? null : new Drawable { ResourceId = resId };
			Invalidate();
		}

		public virtual void SetImageDrawable(Drawable drawable)
		{
			Drawable = drawable;
			ImageResource = drawable?.ResourceId ?? 0;
			ImageBitmap = (drawable as BitmapDrawable)?.Bitmap;
			Invalidate();
		}

		public virtual void SetImageBitmap(Bitmap bm)
		{
			ImageBitmap = bm;
			ImageResource = 0;
			Drawable = bm == null ? null : new BitmapDrawable(Resources, bm);
			Invalidate();
		}

		public void SetScaleType(ScaleType scaleType) => ImageScaleType = scaleType;
		public void SetColorFilter(ColorFilter cf) { ColorFilter = cf; Invalidate(); }
		public void SetColorFilter(Color color) => SetColorFilter(new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop));
		public void ClearColorFilter() => SetColorFilter(null);

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			var w = (Drawable?.IntrinsicWidth ?? 0) + PaddingLeft + PaddingRight;
			var h = (Drawable?.IntrinsicHeight ?? 0) + PaddingTop + PaddingBottom;
			SetMeasuredDimension(ResolveSize(Math.Max(w, SuggestedMinimumWidth), widthMeasureSpec), ResolveSize(Math.Max(h, SuggestedMinimumHeight), heightMeasureSpec));
		}

		/// <summary>
		/// Draws the drawable as it is. ScaleType, the color filter, the tint and AdjustViewBounds
		/// are stored but never applied here, unlike Android.
		/// </summary>
		protected override void OnDraw(Canvas canvas) => Drawable?.Draw(canvas);
	}

	[Register("android/widget/ImageButton")]
	public class ImageButton : ImageView
	{
		public ImageButton(Context context) : this(context, null) { }
		public ImageButton(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
		public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Clickable = true;
			Focusable = true;
		}
		protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	[Register("android/widget/Space")]
	public class Space : View
	{
		public Space(Context context) : base(context) { }
		public Space(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	/// <summary>Progress within [Min, Max].</summary>
	[Register("android/widget/ProgressBar")]
	public class ProgressBar : View
	{
		private int _progress;

		public ProgressBar(Context context) : this(context, null) { }
		public ProgressBar(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
		public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Max = attrs?.GetAttributeIntValue(XmlAttributeSet.AndroidNamespace, "max", 100) ?? 100;
			Indeterminate = attrs?.GetAttributeBooleanValue(XmlAttributeSet.AndroidNamespace, "indeterminate", false) ?? false;
		}
		protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public int Max { get; set; } = 100;
		public int Min { get; set; }
		public bool Indeterminate { get; set; }
		public Drawable IndeterminateDrawable { get; set; }
		public Drawable ProgressDrawable { get; set; }
		public ColorStateList ProgressTintList { get; set; }
		public ColorStateList IndeterminateTintList { get; set; }

		public virtual int Progress
		{
			get => _progress;
			set => SetProgress(value, false, false);
		}

		/// <summary>
		/// The animate flag is ignored and the change is immediate; Android can animate the bar to
		/// the new value.
		/// </summary>
		public void SetProgress(int progress, bool animate) => SetProgress(progress, animate, false);

		private protected virtual void SetProgress(int progress, bool animate, bool fromUser)
		{
			progress = Math.Clamp(progress, Min, Max);
			if (progress == _progress) return;
			_progress = progress;
			Invalidate();
			OnProgressChanged(fromUser);
		}

		private protected virtual void OnProgressChanged(bool fromUser) { }
	}

	/// <summary>A slider of progress; the user moves it with SetProgressFromUser (or touch).</summary>
	[Register("android/widget/SeekBar")]
	public class SeekBar : ProgressBar
	{
		private IOnSeekBarChangeListener _listener;

		public SeekBar(Context context) : base(context) { }
		public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public SeekBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected SeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Drawable Thumb { get; set; }
		public ColorStateList ThumbTintList { get; set; }

		public void SetOnSeekBarChangeListener(IOnSeekBarChangeListener l) => _listener = l;
		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
		public event EventHandler<StartTrackingTouchEventArgs> StartTrackingTouch;
		public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;

		/// <summary>What a drag by the user does: start tracking, set the progress, stop tracking.</summary>
		public void SetProgressFromUser(int progress)
		{
			_listener?.OnStartTrackingTouch(this);
			StartTrackingTouch?.Invoke(this, new StartTrackingTouchEventArgs(this));
			SetProgress(progress, false, true);
			_listener?.OnStopTrackingTouch(this);
			StopTrackingTouch?.Invoke(this, new StopTrackingTouchEventArgs(this));
		}

		private protected override void OnProgressChanged(bool fromUser)
		{
			_listener?.OnProgressChanged(this, Progress, fromUser);
			ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, Progress, fromUser));
		}

		public interface IOnSeekBarChangeListener : IJavaObject
		{
			void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);
			void OnStartTrackingTouch(SeekBar seekBar);
			void OnStopTrackingTouch(SeekBar seekBar);
		}

		public class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
			public SeekBar SeekBar { get; }
			public int Progress { get; }
			public bool FromUser { get; }
		}

		public class StartTrackingTouchEventArgs : EventArgs
		{
			public StartTrackingTouchEventArgs(SeekBar seekBar) { SeekBar = seekBar; }
			public SeekBar SeekBar { get; }
		}

		public class StopTrackingTouchEventArgs : EventArgs
		{
			public StopTrackingTouchEventArgs(SeekBar seekBar) { SeekBar = seekBar; }
			public SeekBar SeekBar { get; }
		}
	}

	/// <summary>A message shown for a while: the shown toasts are kept for the host to read.</summary>
	public class Toast : Java.Lang.Object
	{
		private static readonly List<Toast> _shown = new List<Toast>();

		private Toast(Context context, string text, ToastLength duration) { Context = context; Text = text; Duration = duration; }

		public Context Context { get; }
		public string Text { get; private set; }
		public ToastLength Duration { get; set; }

		public static IReadOnlyList<Toast> Shown { get { lock (_shown) return _shown.ToList(); } }

		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context, text, duration);
		public static Toast MakeText(Context context, ICharSequence text, ToastLength duration) => new Toast(context, text?.ToString(), duration);
		public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context, context.GetString(resId), duration);

		public void SetText(string text) => Text = text;

		/// <summary>
		/// Only records the toast for Shown. Nothing is displayed and Duration has no effect,
		/// whereas Android shows the message for a short or long time.
		/// </summary>
		public void Show()
		{
			lock (_shown) _shown.Add(this);
		}

		public void Cancel()
		{
			lock (_shown) _shown.Remove(this);
		}
	}

	// Adapters.
	public interface IAdapter : IJavaObject
	{
		int Count { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
		int GetItemViewType(int position);
		int ViewTypeCount { get; }
		bool HasStableIds { get; }
		bool IsEmpty { get; }
		void RegisterDataSetObserver(Android.Database.DataSetObserver observer);
		void UnregisterDataSetObserver(Android.Database.DataSetObserver observer);
	}

	public interface IListAdapter : IAdapter
	{
		bool AreAllItemsEnabled();
		bool IsEnabled(int position);
	}

	public interface ISpinnerAdapter : IAdapter
	{
		View GetDropDownView(int position, View convertView, ViewGroup parent);
	}

	public interface IFilterable : IJavaObject
	{
		Filter Filter { get; }
	}

	public abstract class Filter : Java.Lang.Object
	{
		protected abstract FilterResults PerformFiltering(ICharSequence constraint);
		protected abstract void PublishResults(ICharSequence constraint, FilterResults results);

		/// <summary>
		/// Filters and publishes at once on the caller's thread. Android's Filter runs the
		/// filtering on a worker thread and publishes on the UI thread.
		/// </summary>
		public void InvokeFilter(ICharSequence constraint) => PublishResults(constraint, PerformFiltering(constraint));
		public void InvokeFilter(string constraint) => InvokeFilter(constraint == null ? null : new Java.Lang.String(constraint));

		protected internal class FilterResults : Java.Lang.Object
		{
			public int Count { get; set; }
			public Java.Lang.Object Values { get; set; }
		}
	}

	/// <summary>An adapter that tells its observers when its data changes.</summary>
	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		private readonly List<Android.Database.DataSetObserver> _observers = new List<Android.Database.DataSetObserver>();

		protected BaseAdapter() { }
		protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
		public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
		public virtual int GetItemViewType(int position) => 0;
		public virtual int ViewTypeCount => 1;
		public virtual bool HasStableIds => false;
		public virtual bool IsEmpty => Count == 0;
		public virtual bool AreAllItemsEnabled() => true;
		public virtual bool IsEnabled(int position) => true;

		public virtual void RegisterDataSetObserver(Android.Database.DataSetObserver observer) => _observers.Add(observer);
		public virtual void UnregisterDataSetObserver(Android.Database.DataSetObserver observer) => _observers.Remove(observer);

		public virtual void NotifyDataSetChanged()
		{
			foreach (var o in _observers.ToList()) o.OnChanged();
		}

		public virtual void NotifyDataSetInvalidated()
		{
			foreach (var o in _observers.ToList()) o.OnInvalidated();
		}
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
		public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
	}

	public class ArrayAdapter : BaseAdapter, IFilterable
	{
		private readonly List<object> _items;
		private readonly Context _context;
		private readonly int _resource;

		public ArrayAdapter(Context context, int resource) : this(context, resource, new List<object>()) { }
		public ArrayAdapter(Context context, int resource, System.Collections.IList objects)
		{
			_context = context;
			_resource = resource;
			_items = objects.Cast<object>().ToList();
		}

		public override int Count => _items.Count;
		public override Java.Lang.Object GetItem(int position) => _items[position] as Java.Lang.Object ?? new Java.Lang.String(_items[position]?.ToString());
		public override long GetItemId(int position) => position;
		public void Add(object item) { _items.Add(item); NotifyDataSetChanged(); }
		public void Clear() { _items.Clear(); NotifyDataSetChanged(); }
		/// <summary>
		/// Always null here. Android's ArrayAdapter returns a filter that keeps the items whose
		/// text, or one of whose words, starts with the typed prefix.
		/// </summary>
		public Filter Filter => null;

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A view that is not a TextView is returned unchanged; Android's ArrayAdapter throws
			// when the inflated view is not a TextView.
			var view = convertView ?? LayoutInflater.From(_context).Inflate(_resource, parent, false);
			if (view is TextView text) text.Text = _items[position]?.ToString();
			return view;
		}
	}

	/// <summary>An array adapter of typed items.</summary>
	public class ArrayAdapter<T> : ArrayAdapter
	{
		public ArrayAdapter(Context context, int resource) : base(context, resource) { }
		public void Add(T item) => base.Add(item);
	}

	/// <summary>A list of an adapter's items, by position.</summary>
	public abstract class AdapterView : ViewGroup
	{
		protected AdapterView(Context context) : base(context) { }
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public const int InvalidPosition = -1;

		public event EventHandler<ItemClickEventArgs> ItemClick;
		public event EventHandler<ItemSelectedEventArgs> ItemSelected;
		private IOnItemClickListener _itemClickListener;
		public IOnItemClickListener OnItemClickListener { get => _itemClickListener; set => _itemClickListener = value; }

		public virtual bool PerformItemClick(View view, int position, long id)
		{
			var handled = false;
			if (_itemClickListener != null) { _itemClickListener.OnItemClick(this, view, position, id); handled = true; }
			if (ItemClick != null) { ItemClick(this, new ItemClickEventArgs(this, view, position, id)); handled = true; }
			return handled;
		}

		protected void RaiseItemSelected(View view, int position, long id) => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, id));

		/// <summary>
		/// Lays every child out in one column at full width, with no scrolling or dividers.
		/// Android's ListView scrolls and draws Divider between rows.
		/// </summary>
		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			var y = PaddingTop;
			for (var i = 0; i < ChildCount; i++)
			{
				var child = GetChildAt(i);
				child.Measure(MeasureSpec.MakeMeasureSpec(r - l - PaddingLeft - PaddingRight, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
				child.Layout(PaddingLeft, y, r - l - PaddingRight, y + child.MeasuredHeight);
				y += child.MeasuredHeight;
			}
		}

		public interface IOnItemClickListener : IJavaObject
		{
			void OnItemClick(AdapterView parent, View view, int position, long id);
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}

		public class ItemSelectedEventArgs : EventArgs
		{
			public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
	}

	/// <summary>An adapter view that shows a view for each item of its adapter and rebuilds them when the data changes.</summary>
	public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
	{
		private T _adapter;
		private readonly Observer _observer;

		protected AdapterView(Context context) : base(context) { _observer = new Observer(this); }
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { _observer = new Observer(this); }
		protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _observer = new Observer(this); }

		public virtual T Adapter
		{
			get => _adapter;
			set
			{
				_adapter?.UnregisterDataSetObserver(_observer);
				_adapter = value;
				_adapter?.RegisterDataSetObserver(_observer);
				Populate();
			}
		}

		public int Count => _adapter?.Count ?? 0;
		public int SelectedItemPosition { get; private set; } = InvalidPosition;
		public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? _adapter.GetItem(SelectedItemPosition) : null;

		public virtual void SetSelection(int position)
		{
			SelectedItemPosition = position;
			// Raises ItemSelected at once on every call, even for the same position. Android posts
			// the notification and sends it only when the selection changes.
			RaiseItemSelected(position >= 0 && position < ChildCount ? GetChildAt(position) : null, position, position >= 0 && position < Count ? _adapter.GetItemId(position) : InvalidPosition);
		}

		public Java.Lang.Object GetItemAtPosition(int position) => _adapter?.GetItem(position);

		/// <summary>The position of the item whose view is, or contains, view; InvalidPosition if none.</summary>
		public int GetPositionForView(View view)
		{
			for (var v = view; v != null; v = v.Parent as View)
			{
				if (v.Parent == this) return IndexOfChild(v);
			}
			return InvalidPosition;
		}

		protected virtual View CreateItemView(int position, View convertView) => _adapter.GetView(position, convertView, this);

		private void Populate()
		{
			var old = Enumerable.Range(0, ChildCount).Select(GetChildAt).ToList();
			RemoveAllViews();
			if (_adapter == null) return;
			// A child view is made for every item, not only the visible ones, and each gets its
			// own click handler. Android's lists create views just for the rows on screen and
			// recycle them.
			for (var i = 0; i < _adapter.Count; i++)
			{
				var view = CreateItemView(i, i < old.Count ? old[i] : null);
				var position = i;
				view.Click += (s, e) => PerformItemClick(view, position, _adapter.GetItemId(position));
				AddView(view);
			}
		}

		private sealed class Observer : Android.Database.DataSetObserver
		{
			private readonly AdapterView<T> _owner;
			public Observer(AdapterView<T> owner) { _owner = owner; }
			public override void OnChanged() => _owner.Populate();
			public override void OnInvalidated() => _owner.Populate();
		}
	}

	[Register("android/widget/ListView")]
	public class ListView : AdapterView<IListAdapter>
	{
		public ListView(Context context) : base(context) { }
		public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public ChoiceMode ChoiceMode { get; set; }
		public int CheckedItemPosition { get; private set; } = InvalidPosition;
		public Drawable Divider { get; set; }
		public int DividerHeight { get; set; }

		public void SetItemChecked(int position, bool value)
		{
			// Records the position whatever ChoiceMode is; Android's ListView ignores this call
			// when the choice mode is None.
			if (value) CheckedItemPosition = position;
			else if (CheckedItemPosition == position) CheckedItemPosition = InvalidPosition;
			if (position >= 0 && position < ChildCount && GetChildAt(position) is ICheckable checkable) checkable.Checked = value;
		}

		public override bool PerformItemClick(View view, int position, long id)
		{
			if (ChoiceMode == ChoiceMode.Single) SetItemChecked(position, true);
			return base.PerformItemClick(view, position, id);
		}
	}

	/// <summary>
	/// Every adapter item becomes a child here; Android's Spinner shows only the selected item and
	/// opens a list to change it.
	/// </summary>
	[Register("android/widget/Spinner")]
	public class Spinner : AdapterView<ISpinnerAdapter>
	{
		public Spinner(Context context) : base(context) { }
		public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public int DropDownWidth { get; set; }
		public int DropDownHorizontalOffset { get; set; }
		public int DropDownVerticalOffset { get; set; }
	}

	/// <summary>A popup list anchored to a view; shown and dismissed with its events.</summary>
	public class ListPopupWindow : Java.Lang.Object
	{
		public const int PositionPromptAbove = 0;
		public const int PositionPromptBelow = 1;
		public const int PromptPositionAbove = PositionPromptAbove;
		public const int PromptPositionBelow = PositionPromptBelow;
		public const int MatchParent = -1;
		public const int WrapContent = -2;
		public const int InputMethodNeeded = 1;
		public const int InputMethodNotNeeded = 2;

		private readonly Context _context;
		private IListAdapter _adapter;

		public ListPopupWindow(Context context) : this(context, null) { }
		public ListPopupWindow(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
		public ListPopupWindow(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
		public ListPopupWindow(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) { _context = context; }
		protected ListPopupWindow(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public View AnchorView { get; set; }
		public int Width { get; set; } = WrapContent;
		public int Height { get; set; } = WrapContent;
		public int HorizontalOffset { get; set; }
		public int VerticalOffset { get; set; }
		public int PromptPosition { get; set; } = PositionPromptAbove;
		public ListPopupWindowInputMethodMode InputMethodMode { get; set; }
		public bool Modal { get; set; }
		public GravityFlags DropDownGravity { get; set; }
		public View PromptView { get; set; }
		public Drawable BackgroundDrawable { get; private set; }
		public void SetBackgroundDrawable(Drawable d) => BackgroundDrawable = d;
		public void SetContentWidth(int width) => Width = width;
		public bool IsShowing { get; private set; }
		public ListView ListView { get; private set; }
		public int SelectedItemPosition => ListView?.CheckedItemPosition ?? AdapterView.InvalidPosition;

		public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
		public event EventHandler DismissEvent;
		private AdapterView.IOnItemClickListener _itemClickListener;
		private PopupWindow.IOnDismissListener _dismissListener;
		public void SetOnItemClickListener(AdapterView.IOnItemClickListener l) => _itemClickListener = l;
		public void SetOnDismissListener(PopupWindow.IOnDismissListener l) => _dismissListener = l;

		public void SetAdapter(IListAdapter adapter)
		{
			_adapter = adapter;
			if (ListView != null) ListView.Adapter = adapter;
		}

		public void Show()
		{
			if (ListView == null)
			{
				ListView = new ListView(_context) { ChoiceMode = ChoiceMode.Single };
				ListView.ItemClick += (s, e) =>
				{
					_itemClickListener?.OnItemClick(e.Parent, e.View, e.Position, e.Id);
					ItemClick?.Invoke(this, e);
				};
			}
			ListView.Adapter = _adapter;
			IsShowing = true;
			// Off a device the list is shown over the anchor's window: a child of its root, until dismissed.
			if (ListView.Parent == null && AnchorView?.RootView is ViewGroup root) root.AddView(ListView);
		}

		/// <summary>
		/// Marks the row checked even when the popup is not showing; Android acts only while it is
		/// showing.
		/// </summary>
		public void SetSelection(int position) => ListView?.SetItemChecked(position, true);

		public void Dismiss()
		{
			if (!IsShowing) return;
			IsShowing = false;
			(ListView.Parent as ViewGroup)?.RemoveView(ListView);
			_dismissListener?.OnDismiss();
			DismissEvent?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>A popup holding a content view.</summary>
	public class PopupWindow : Java.Lang.Object
	{
		public PopupWindow(Context context) { }
		public PopupWindow(View contentView, int width, int height) : this(contentView, width, height, false) { }
		public PopupWindow(View contentView, int width, int height, bool focusable) { ContentView = contentView; Width = width; Height = height; Focusable = focusable; }

		public View ContentView { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public bool Focusable { get; set; }
		public bool OutsideTouchable { get; set; }
		public bool IsShowing { get; private set; }
		public View Anchor { get; private set; }
		public float Elevation { get; set; }
		public Drawable BackgroundDrawable { get; private set; }
		public void SetBackgroundDrawable(Drawable d) => BackgroundDrawable = d;

		public event EventHandler DismissEvent;
		private IOnDismissListener _listener;
		public void SetOnDismissListener(IOnDismissListener l) => _listener = l;

		public void ShowAsDropDown(View anchor) => ShowAsDropDown(anchor, 0, 0);
		/// <summary>
		/// The offsets are ignored; Android shifts the popup by them from the anchor.
		/// </summary>
		public void ShowAsDropDown(View anchor, int xoff, int yoff) => Show(anchor);
		/// <summary>
		/// Gravity and position are ignored and the view is treated as the anchor; Android places
		/// the popup at that point in the window.
		/// </summary>
		public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y) => Show(parent);

		private void Show(View anchor)
		{
			Anchor = anchor;
			IsShowing = true;
			// Off a device the content is shown over the anchor's window: a child of its root, until dismissed.
			if (ContentView?.Parent == null && anchor?.RootView is ViewGroup root) root.AddView(ContentView);
		}

		public void Dismiss()
		{
			if (!IsShowing) return;
			IsShowing = false;
			(ContentView?.Parent as ViewGroup)?.RemoveView(ContentView);
			_listener?.OnDismiss();
			DismissEvent?.Invoke(this, EventArgs.Empty);
		}

		public interface IOnDismissListener : IJavaObject
		{
			void OnDismiss();
		}
	}

	/// <summary>A time of day chosen by the user.</summary>
	[Register("android/widget/TimePicker")]
	public class TimePicker : FrameLayout
	{
		private int _hour;
		private int _minute;

		public TimePicker(Context context) : base(context) { }
		public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public int Hour { get => _hour; set { _hour = value; Raise(); } }
		public int Minute { get => _minute; set { _minute = value; Raise(); } }
		public bool Is24HourView { get; private set; }
		public void SetIs24HourView(Java.Lang.Boolean is24HourView) => Is24HourView = is24HourView.BooleanValue();

		public event EventHandler<TimeChangedEventArgs> TimeChanged;
		private void Raise() => TimeChanged?.Invoke(this, new TimeChangedEventArgs(this, _hour, _minute));

		public class TimeChangedEventArgs : EventArgs
		{
			public TimeChangedEventArgs(TimePicker view, int hourOfDay, int minute) { View = view; HourOfDay = hourOfDay; Minute = minute; }
			public TimePicker View { get; }
			public int HourOfDay { get; }
			public int Minute { get; }
		}
	}

	/// <summary>A date chosen by the user (month from 0).</summary>
	[Register("android/widget/DatePicker")]
	public class DatePicker : FrameLayout
	{
		public DatePicker(Context context) : base(context) { }
		public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public int Year { get; private set; }
		public int Month { get; private set; }
		public int DayOfMonth { get; private set; }
		public long MinDate { get; set; }
		public long MaxDate { get; set; }

		public void UpdateDate(int year, int month, int dayOfMonth)
		{
			// MinDate and MaxDate are not applied here; Android keeps the date within those
			// bounds.
			Year = year; Month = month; DayOfMonth = dayOfMonth;
			DateChanged?.Invoke(this, new DateChangedEventArgs(this, year, month, dayOfMonth));
		}

		public event EventHandler<DateChangedEventArgs> DateChanged;

		public class DateChangedEventArgs : EventArgs
		{
			public DateChangedEventArgs(DatePicker view, int year, int monthOfYear, int dayOfMonth) { View = view; Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth; }
			public DatePicker View { get; }
			public int Year { get; }
			public int MonthOfYear { get; }
			public int DayOfMonth { get; }
		}
	}

	/// <summary>Views for another process (notifications): the calls are kept in order.</summary>
	public class RemoteViews : Java.Lang.Object
	{
		public RemoteViews(string packageName, int layoutId) { Package = packageName; LayoutId = layoutId; }

		public string Package { get; }
		public int LayoutId { get; }
		public List<(int viewId, string method, object value)> Actions { get; } = new List<(int, string, object)>();

		public void SetTextViewText(int viewId, string text) => Actions.Add((viewId, "setText", text));
		public void SetTextViewText(int viewId, ICharSequence text) => Actions.Add((viewId, "setText", text?.ToString()));
		public void SetViewVisibility(int viewId, ViewStates visibility) => Actions.Add((viewId, "setVisibility", visibility));
		public void SetImageViewResource(int viewId, int srcId) => Actions.Add((viewId, "setImageResource", srcId));
		public void SetImageViewBitmap(int viewId, Bitmap bitmap) => Actions.Add((viewId, "setImageBitmap", bitmap));
		public void SetTextColor(int viewId, Color color) => Actions.Add((viewId, "setTextColor", color));
		public void SetInt(int viewId, string methodName, int value) => Actions.Add((viewId, methodName, value));
	}
}

namespace Android.Database
{
	public abstract class DataSetObserver : Java.Lang.Object
	{
		public virtual void OnChanged() { }
		public virtual void OnInvalidated() { }
	}
}
