// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Linq;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics.Drawables
{
	/// <summary>Something drawable: bounds, tint, alpha and (for resources) the id it came from.</summary>
	public class Drawable : Java.Lang.Object
	{
		public Drawable() { }
		protected Drawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public int ResourceId { get; internal set; }
		public Rect Bounds { get; private set; } = new Rect();
		public virtual int IntrinsicWidth => -1;
		public virtual int IntrinsicHeight => -1;
		public int MinimumWidth => Math.Max(0, IntrinsicWidth);
		public int MinimumHeight => Math.Max(0, IntrinsicHeight);
		public virtual int Alpha { get; set; } = 255;
		public ColorStateList TintList { get; private set; }
		public ColorFilter ColorFilter { get; private set; }
		public int[] State { get; private set; } = Array.Empty<int>();
		public ICallback Callback { get; set; }

		public void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);
		public virtual void SetTint(int tintColor) => TintList = ColorStateList.ValueOf(new Color(tintColor));
		public virtual void SetTintList(ColorStateList tint) => TintList = tint;
		public virtual void SetColorFilter(ColorFilter colorFilter) => ColorFilter = colorFilter;
		public void SetColorFilter(Color color, PorterDuff.Mode mode) => SetColorFilter(new PorterDuffColorFilter(color, mode));
		/// <summary>
		/// Returns true whenever the state array differs. Android's base Drawable instead returns
		/// what onStateChange gives, which is false unless a subclass overrides it.
		/// </summary>
		public virtual bool SetState(int[] stateSet)
		{
			var changed = !State.SequenceEqual(stateSet);
			State = stateSet.ToArray();
			return changed;
		}
		public virtual Drawable Mutate() => this;
		public void InvalidateSelf() => Callback?.InvalidateDrawable(this);

		/// <summary>
		/// Android leaves Draw abstract. Here it only appends a text record of the resource id and
		/// the bounds to canvas.Operations.
		/// </summary>
		public virtual void Draw(Canvas canvas) => canvas.Operations.Add($"drawable #{ResourceId:x} {Bounds.Left} {Bounds.Top} {Bounds.Right} {Bounds.Bottom}");

		public interface ICallback : IJavaObject
		{
			void InvalidateDrawable(Drawable who);
			void ScheduleDrawable(Drawable who, Java.Lang.IRunnable what, long when);
			void UnscheduleDrawable(Drawable who, Java.Lang.IRunnable what);
		}
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable() { }
		public ColorDrawable(Color color) { Color = color; }
		public Color Color { get; set; }
		public override void Draw(Canvas canvas) => canvas.DrawRect(new RectF(Bounds), new Paint { Color = Color });
	}

	public class BitmapDrawable : Drawable
	{
		public BitmapDrawable(Resources res, Bitmap bitmap) { Bitmap = bitmap; }
		public Bitmap Bitmap { get; }
		public override int IntrinsicWidth => Bitmap?.Width ?? -1;
		public override int IntrinsicHeight => Bitmap?.Height ?? -1;
		/// <summary>
		/// The bitmap is drawn unscaled at the top-left corner of Bounds, while Android's
		/// BitmapDrawable stretches it to fill the bounds.
		/// </summary>
		public override void Draw(Canvas canvas) { if (Bitmap != null) canvas.DrawBitmap(Bitmap, Bounds.Left, Bounds.Top, null); }
	}

	/// <summary>A shape filled with a colour (or a gradient), with corners and a stroke.</summary>
	public class GradientDrawable : Drawable
	{
		public enum Orientation { TopBottom, TrBl, RightLeft, BrTl, BottomTop, BlTr, LeftRight, TlBr }

		/// <summary>
		/// There is no Draw override, so the colours, corners and stroke set here are only stored
		/// and the base record is drawn, where Android paints the shape.
		/// </summary>
		public GradientDrawable() { }
		public GradientDrawable(Orientation orientation, int[] colors) { GradientOrientation = orientation; Colors = colors; }

		public Orientation GradientOrientation { get; set; }
		public int[] Colors { get; set; }
		public ColorStateList ColorList { get; private set; }
		public float CornerRadius { get; private set; }
		public float[] CornerRadii { get; private set; }
		public int StrokeWidth { get; private set; }
		public ColorStateList StrokeColor { get; private set; }
		public int Shape { get; set; }

		public void SetColor(int argb) => ColorList = ColorStateList.ValueOf(new Color(argb));
		public void SetColor(ColorStateList colorStateList) => ColorList = colorStateList;
		public void SetCornerRadius(float radius) => CornerRadius = radius;
		public void SetCornerRadii(float[] radii) => CornerRadii = radii;
		public void SetStroke(int width, Color color) { StrokeWidth = width; StrokeColor = ColorStateList.ValueOf(color); }
		public void SetStroke(int width, ColorStateList colorStateList) { StrokeWidth = width; StrokeColor = colorStateList; }
		public void SetShape(ShapeType shape) => Shape = (int)shape;
	}

	public enum ShapeType { Rectangle = 0, Oval = 1, Line = 2, Ring = 3 }

	/// <summary>Drawables drawn one above the other.</summary>
	public class LayerDrawable : Drawable
	{
		private readonly Drawable[] _layers;
		private readonly (int l, int t, int r, int b)[] _insets;

		public LayerDrawable(Drawable[] layers)
		{
			_layers = layers.ToArray();
			_insets = new (int, int, int, int)[_layers.Length];
		}

		public int NumberOfLayers => _layers.Length;
		public Drawable GetDrawable(int index) => _layers[index];
		public void SetLayerInset(int index, int l, int t, int r, int b) => _insets[index] = (l, t, r, b);
		public (int l, int t, int r, int b) GetLayerInset(int index) => _insets[index];

		public override void Draw(Canvas canvas)
		{
			for (var i = 0; i < _layers.Length; i++)
			{
				var (l, t, r, b) = _insets[i];
				_layers[i].SetBounds(Bounds.Left + l, Bounds.Top + t, Bounds.Right - r, Bounds.Bottom - b);
				_layers[i].Draw(canvas);
			}
		}
	}

	/// <summary>A shape drawn with its paint.</summary>
	public class ShapeDrawable : Drawable
	{
		public ShapeDrawable() : this(new Shapes.RectShape()) { }
		public ShapeDrawable(Shapes.Shape shape) { Shape = shape; }

		public Shapes.Shape Shape { get; set; }
		public Paint Paint { get; } = new Paint(PaintFlags.AntiAlias);

		public override void Draw(Canvas canvas)
		{
			Shape.Resize(Bounds.Width(), Bounds.Height());
			canvas.Save();
			canvas.Translate(Bounds.Left, Bounds.Top);
			Shape.Draw(canvas, Paint);
			canvas.Restore();
		}
	}

}

namespace Android.Graphics.Drawables.Shapes
{
	public abstract class Shape : Java.Lang.Object
	{
		public float Width { get; private set; }
		public float Height { get; private set; }
		public void Resize(float width, float height)
		{
			Width = width;
			Height = height;
			OnResize(width, height);
		}
		protected virtual void OnResize(float width, float height) { }
		public abstract void Draw(Canvas canvas, Paint paint);
	}

	public class RectShape : Shape
	{
		public override void Draw(Canvas canvas, Paint paint) => canvas.DrawRect(0, 0, Width, Height, paint);
	}

	public class OvalShape : RectShape
	{
		/// <summary>
		/// Draws a circle whose radius is half the smaller side, where Android's OvalShape fills
		/// the whole box with an ellipse.
		/// </summary>
		public override void Draw(Canvas canvas, Paint paint) => canvas.DrawCircle(Width / 2, Height / 2, Math.Min(Width, Height) / 2, paint);
	}

	public class RoundRectShape : RectShape
	{
		public RoundRectShape(float[] outerRadii, RectF inset, float[] innerRadii) { OuterRadii = outerRadii; }
		public float[] OuterRadii { get; }
		public override void Draw(Canvas canvas, Paint paint) => canvas.DrawRoundRect(new RectF(0, 0, Width, Height), OuterRadii?.FirstOrDefault() ?? 0, OuterRadii?.Skip(1).FirstOrDefault() ?? 0, paint);
	}

	/// <summary>A path in a standard box of stdWidth × stdHeight, scaled to the bounds.</summary>
	public class PathShape : Shape
	{
		public PathShape(Path path, float stdWidth, float stdHeight) { Path = path; StdWidth = stdWidth; StdHeight = stdHeight; }
		public Path Path { get; }
		public float StdWidth { get; }
		public float StdHeight { get; }
		/// <summary>
		/// The path is drawn as given, while Android scales it from the StdWidth by StdHeight box
		/// to the current size.
		/// </summary>
		public override void Draw(Canvas canvas, Paint paint) => canvas.DrawPath(Path, paint);
	}
}
