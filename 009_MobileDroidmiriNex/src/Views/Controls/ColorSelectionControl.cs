/*
 * A colour-picker field that shows the current colour as a ring next to a text input and opens the
 * palette when the ring is tapped. Setting Argb redraws the ring and raises ArgbChanged.
 * SetColorThreadSafe moves that assignment onto the UI dispatcher. The click handler is added on
 * attach and removed on detach, and the palette opens only while the text input layout is enabled.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Core.Tools.System;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Drawings;
using Mobile.Infrastructure;
using Mobile.ViewModels.Dialogs.ColorPicker;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Core.Tools;

namespace Mobile.Droid.miriNex.Views.Controls;

using FrameLayout = Android.Widget.FrameLayout;

[Register("ctrader.ColorSelectionControl")]
public sealed class ColorSelectionControl: FrameLayout, IColorOwner
{
    private readonly View _selectedColorView;
    private readonly TextInputEditText _textInputEditText;
    private readonly TextInputLayout _textInputLayout;
    private Argb _argb;

    public ColorSelectionControl(Context context, IAttributeSet attrs = null)
        : base(context, attrs)
    {
        LayoutInflater.From(context).Inflate(2131427512, this, true);

        // NotNull makes the constructor fail early when the inflated layout lacks any of these
        // three children, so later members use the fields without null checks.
        _textInputLayout = FindViewById<TextInputLayout>(2131231834).NotNull();
        _textInputEditText = FindViewById<TextInputEditText>(2131231833).NotNull();
        _selectedColorView = FindViewById<View>(2131231832).NotNull();
    }

    public string Text
    {
        get => _textInputEditText.Text;
        set => _textInputEditText.Text = value;
    }

    public string Hint
    {
        get => _textInputLayout.Hint;
        set => _textInputLayout.Hint = value;
    }

    public Argb Argb
    {
        get => _argb;
        set
        {
            // The ring is redrawn and the event raised on every assignment, even when the value is
            // unchanged.
            _argb = value;
            SetBackgroundColor(_argb);
            ArgbChanged.Raise(null);
        }
    }

    /// <summary>
    /// Lets callers on other threads change the colour, because the Argb setter touches views and
    /// raises the event.
    /// </summary>
    public void SetColorThreadSafe(Argb argb)
    {
        InfrastructureServices.UIThreadDispatcher.ExecuteAsync(() =>
        {
            Argb = argb;
        }, "ColorSelectionControl.SetColorThreadSafe", DispatcherPriority.Normal);
    }

    public event EventHandler ArgbChanged;

    /// <summary>
    /// Enabled is delegated to the text input layout, and OnColorClick reads it to decide whether
    /// the palette may open.
    /// </summary>
    public override bool Enabled
    {
        get => _textInputLayout.Enabled;
        set => _textInputLayout.Enabled = value;
    }

    private void OnColorClick(object sender, EventArgs e)
    {
        if (Enabled)
        {
            InfrastructureServices.MainThreadDispatcher.ExecuteAsync(() =>
            {
                // The control passes itself as the colour owner along with the current colour, so
                // the palette has a target to set the chosen colour on.
                CommonInfrastructureServices.ColorSelectionService.ShowColorPalette(this, Argb);
            }, "ColorSelectionControl.OnColorClick", DispatcherPriority.Normal);
        }
    }

    private void SetBackgroundColor(Argb argb)
    {
        var circleDrawable = ColorRingDrawableFactory.CreateColorRingDrawable(argb.ToAndroidColor());
        _selectedColorView.Background = circleDrawable;
    }

    protected override void OnAttachedToWindow()
    {
        base.OnAttachedToWindow();
        // Subscribing on attach and unsubscribing on detach keeps exactly one handler per attach
        // period.
        _selectedColorView.Click += OnColorClick;
    }

    protected override void OnDetachedFromWindow()
    {
        _selectedColorView.Click -= OnColorClick;
        base.OnDetachedFromWindow();
    }
}
