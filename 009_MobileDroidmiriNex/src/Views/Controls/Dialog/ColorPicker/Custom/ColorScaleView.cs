/*
 * A plain view with no binding: the owner sets Colors and Position and listens to PositionChanged.
 * OnDraw paints one gradient across the whole width and then a marker outline at Position times
 * the width. OnTouchEvent turns the touch x into a position between 0 and 1. Setting Position from
 * code only redraws the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models;

namespace Mobile.Droid.miriNex.Views.Controls.Dialog.ColorPicker.Custom;

/// <summary>
/// The hue bar: the colour ranges side by side from left to right, with a marker at Position
/// (0..1). A touch or drag moves the marker; only touches raise PositionChanged.
/// </summary>
[Register("mirinex.ColorScaleView")]
public sealed class ColorScaleView : View
{
    private readonly Paint _scalePaint = new(PaintFlags.AntiAlias);
    private readonly Paint _markerPaint = new(PaintFlags.AntiAlias);
    private IReadOnlyList<ColorRange> _colors = Array.Empty<ColorRange>();
    private double _position;

    public ColorScaleView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        _markerPaint.SetStyle(Paint.Style.Stroke);
        _markerPaint.StrokeWidth = 2.DpToPx();
        _markerPaint.Color = Color.White;
    }

    public event EventHandler PositionChanged;

    public IReadOnlyList<ColorRange> Colors
    {
        get => _colors;
        set
        {
            // Null becomes an empty list, so OnDraw can read Count without a null check.
            _colors = value ?? Array.Empty<ColorRange>();
            Invalidate();
        }
    }

    public double Position
    {
        get => _position;
        set
        {
            // An unchanged value skips the redraw.
            if (_position.Equals(value))
                return;

            _position = value;
            Invalidate();
        }
    }

    public override bool OnTouchEvent(MotionEvent e)
    {
        // Touches are not consumed while the view is disabled or has no width; the width check
        // also prevents dividing by zero below.
        if (!Enabled || Width <= 0)
            return false;

        switch (e.ActionMasked)
        {
            case MotionEventActions.Down:
            case MotionEventActions.Move:
            case MotionEventActions.Up:
                // While the finger is down, the parent is asked not to take over the gesture, so a
                // drag is not turned into scrolling. Up releases that request.
                Parent?.RequestDisallowInterceptTouchEvent(e.ActionMasked != MotionEventActions.Up);
                // The x position as a share of the width, clamped. On a 300 px bar, x 150 gives
                // 0.5; x -20 gives 0; x 340 gives 1.
                Position = Math.Clamp(e.GetX() / Width, 0d, 1d);
                // Raised on every Down, Move and Up, even when the position has not changed.
                PositionChanged.Raise(this);
                return true;
            default:
                return base.OnTouchEvent(e);
        }
    }

    protected override void OnDraw(Canvas canvas)
    {
        base.OnDraw(canvas);

        float width = Width;
        float height = Height;

        // Each range takes an equal share of the bar, from its start colour to its end colour.
        if (_colors.Count > 0)
        {
            // Each range adds two stops. With 3 ranges the positions are 0, 1/3, 1/3, 2/3, 2/3, 1,
            // so adjacent ranges meet at a shared stop with no blending between them.
            var colors = _colors.SelectMany(range => new int[] { range.StartArgb.ToAndroidColor(), range.EndArgb.ToAndroidColor() }).ToArray();
            var positions = Enumerable.Range(0, _colors.Count)
                .SelectMany(i => new[] { (float)i / _colors.Count, (float)(i + 1) / _colors.Count })
                .ToArray();

            // A new shader is created on every draw, so a width or colour change needs no extra
            // handling.
            _scalePaint.SetShader(new LinearGradient(0, 0, width, 0, colors, positions, Shader.TileMode.Clamp));
            canvas.DrawRect(0, 0, width, height, _scalePaint);
        }

        // The marker is a 4 dp wide outline centred on the position. It is drawn even when there
        // are no colours.
        var x = (float)(_position * width);
        canvas.DrawRect(x - 2.DpToPx(), 0, x + 2.DpToPx(), height, _markerPaint);
    }
}
