using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Core.Tools.System;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Views.Controls.Dialog.ColorPicker.Custom;

/// <summary>
/// The shades of the main colour: from white on the left to the main colour on the right, and
/// darker towards black from top to bottom. Position (x, y) in 0..1 is what the selector above it
/// reports.
/// </summary>
[Register("mirinex.ColorAreaView")]
public sealed class ColorAreaView : View
{
    private readonly Paint _saturationPaint = new(PaintFlags.AntiAlias);
    private readonly Paint _valuePaint = new(PaintFlags.AntiAlias);
    private Argb _mainArgb = new(255, 255, 0, 0);

    public ColorAreaView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public Argb MainArgb
    {
        get => _mainArgb;
        set
        {
            if (_mainArgb == value)
                return;

            _mainArgb = value;
            Invalidate();
        }
    }

    protected override void OnDraw(Canvas canvas)
    {
        base.OnDraw(canvas);

        float width = Width;
        float height = Height;

        _saturationPaint.SetShader(new LinearGradient(0, 0, width, 0,
            new int[] { Color.White, _mainArgb.ToAndroidColor() }, null, Shader.TileMode.Clamp));
        canvas.DrawRect(0, 0, width, height, _saturationPaint);

        _valuePaint.SetShader(new LinearGradient(0, 0, 0, height,
            new int[] { Color.Transparent, Color.Black }, null, Shader.TileMode.Clamp));
        canvas.DrawRect(0, 0, width, height, _valuePaint);
    }
}
