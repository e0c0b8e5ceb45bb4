/*
 * Touch coordinates are divided by the view's size and clamped, stored through CirclePosition,
 * which redraws on a change, and then CirclePositionChanged is raised. OnDraw multiplies the
 * stored fractions by the current size again, so after a resize the marker stays at the same
 * relative point.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.Droid.miriNex.Extensions;
using Point = Core.Tools.Chart.Point;

namespace Mobile.Droid.miriNex.Views.Controls.Dialog.ColorPicker.Custom;

/// <summary>
/// Lies over the colour area: a circle filled with the current colour marks the chosen point, and
/// a touch or drag moves it. CirclePosition is (x, y) in 0..1 from the top left; only touches raise
/// CirclePositionChanged, so a position set from the view model does not echo back.
/// </summary>
[Register("mirinex.ColorSelectorView")]
public sealed class ColorSelectorView : View
{
    private readonly Paint _fillPaint = new(PaintFlags.AntiAlias);
    private readonly Paint _ringPaint = new(PaintFlags.AntiAlias);
    /// <summary>
    /// (1, 0) is the top right, which over the colour area is the full main colour with no
    /// darkening.
    /// </summary>
    private Point _circlePosition = new(1, 0);
    private Argb _currentArgb;

    public ColorSelectorView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        // A 2 dp white ring is drawn over the fill so the marker stays visible against a fill of
        // the same colour.
        _ringPaint.SetStyle(Paint.Style.Stroke);
        _ringPaint.StrokeWidth = 2.DpToPx();
        _ringPaint.Color = Color.White;
    }

    public event EventHandler CirclePositionChanged;

    public Argb CurrentArgb
    {
        get => _currentArgb;
        set
        {
            if (_currentArgb == value)
                return;

            _currentArgb = value;
            Invalidate();
        }
    }

    public Point CirclePosition
    {
        get => _circlePosition;
        set
        {
            if (_circlePosition == value)
                return;

            _circlePosition = value;
            Invalidate();
        }
    }

    public override bool OnTouchEvent(MotionEvent e)
    {
        // This also prevents the division by Width and Height below from running on an unlaid-out
        // view.
        if (!Enabled || Width <= 0 || Height <= 0)
            return false;

        switch (e.ActionMasked)
        {
            case MotionEventActions.Down:
            case MotionEventActions.Move:
            case MotionEventActions.Up:
                // During Down and Move the parent is kept from intercepting the drag; on Up it may
                // intercept again.
                Parent?.RequestDisallowInterceptTouchEvent(e.ActionMasked != MotionEventActions.Up);
                // Example: width 300 and a touch at x = 330 give 1.1, which is clamped to 1; y =
                // -20 clamps to 0.
                CirclePosition = new Point(Math.Clamp(e.GetX() / Width, 0d, 1d), Math.Clamp(e.GetY() / Height, 0d, 1d));
                // It is raised on every handled touch, even when the setter returned early because
                // the position was unchanged.
                CirclePositionChanged.Raise(this);
                return true;
            default:
                return base.OnTouchEvent(e);
        }
    }

    protected override void OnDraw(Canvas canvas)
    {
        base.OnDraw(canvas);

        // The centre can lie on an edge, so up to half of the 10 dp circle can extend beyond the
        // view.
        var radius = 10.DpToPx();
        var cx = (float)(_circlePosition.X * Width);
        var cy = (float)(_circlePosition.Y * Height);

        _fillPaint.Color = _currentArgb.ToAndroidColor();
        canvas.DrawCircle(cx, cy, radius, _fillPaint);
        canvas.DrawCircle(cx, cy, radius, _ringPaint);
    }
}
