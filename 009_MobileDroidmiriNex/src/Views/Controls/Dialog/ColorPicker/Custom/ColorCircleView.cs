/*
 * Draws a colour swatch from two properties that the binding sets one way from IColorViewModel.
 * Each setter invalidates the view, so any change repaints it. A click runs SelectCommand.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Core.Tools.System;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Controls.ColorPicker;

namespace Mobile.Droid.miriNex.Views.Controls.Dialog.ColorPicker.Custom;

/// <summary>
/// One recent colour: a filled circle, ringed while it is the selected one; a tap selects it.
/// </summary>
[Register("mirinex.ColorCircleView")]
public sealed class ColorCircleView : BindableViewWithoutLayout<ColorCircleView, IColorViewModel>
{
    private readonly Paint _fillPaint = new(PaintFlags.AntiAlias);
    private readonly Paint _ringPaint = new(PaintFlags.AntiAlias);
    private Argb _argb;
    private bool _isSelected;

    public ColorCircleView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        _ringPaint.SetStyle(Paint.Style.Stroke);
        // The ring is 2 dp wide, which matches the 2 dp taken off the radius in OnDraw.
        _ringPaint.StrokeWidth = 2.DpToPx();
        _ringPaint.Color = Color.Gray;
    }

    public Argb Argb
    {
        get => _argb;
        set
        {
            _argb = value;
            Invalidate();
        }
    }

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            _isSelected = value;
            Invalidate();
        }
    }

    protected override void CreateBindings(BindingDescriptionSet<ColorCircleView, IColorViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet
            .BindProperty(this, v => v.Argb, vm => vm.Argb, bindMode: BindingMode.OneWay)
            .BindProperty(this, v => v.IsSelected, vm => vm.IsSelected, bindMode: BindingMode.OneWay)
            .BindClick(this, vm => vm.SelectCommand);
    }

    protected override void OnDraw(Canvas canvas)
    {
        base.OnDraw(canvas);

        // Half the shorter side, minus 2 dp, keeps the centred ring stroke inside the view. For
        // example, 48 x 40 px at density 2 gives 20 - 4 = 16 px.
        var radius = System.Math.Min(Width, Height) / 2f - 2.DpToPx();
        // A view too small for any circle draws nothing.
        if (radius <= 0)
            return;

        // The fill colour is taken from the current Argb on each draw, so the paint never holds a
        // stale colour.
        _fillPaint.Color = _argb.ToAndroidColor();
        canvas.DrawCircle(Width / 2f, Height / 2f, radius, _fillPaint);

        if (_isSelected)
            canvas.DrawCircle(Width / 2f, Height / 2f, radius, _ringPaint);
    }
}
