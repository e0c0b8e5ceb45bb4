/*
 * Shows a slider with a whole-number percent label beside it. Dragging the slider updates the
 * label and raises ValueChanged with a null sender. Setting Value from code moves the slider and
 * the label directly. The slider handler is attached only while the view is in a window.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Tools.Extensions;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.MaterialPercentSlider")]
    public class MaterialPercentSlider : FrameLayout
    {
        public MaterialPercentSlider(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.holder_control_slider_with_decimal_value, this, true);
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            Slider.ValueChanged += OnSliderValueChanged;
        }

        private void OnSliderValueChanged(object? sender, EventArgs eventArgs)
        {
            // Convert.ToInt32 rounds to the nearest integer, e.g. 42.6 is shown as "43%".
            TextView.Text = $"{Convert.ToInt32(Slider.Value)}%";
            ValueChanged.Raise(null);
        }

        public int Value
        {
            get => Convert.ToInt32(Slider.Value);
            set
            {
                // Compared after rounding, so a slider value that rounds to the requested integer
                // is left untouched.
                if (Convert.ToInt32(Slider.Value) == value)
                {
                    return;
                }

                Slider.Value = value;
                TextView.Text = $"{value}%";
            }
        }

        public event EventHandler? ValueChanged;

        protected override void OnDetachedFromWindow()
        {
            Slider.ValueChanged -= OnSliderValueChanged;
            base.OnDetachedFromWindow();
        }

        /// <summary>
        /// Both child views are looked up on every access instead of being cached.
        /// </summary>
        private SliderWithOneThumb Slider => FindViewById<SliderWithOneThumb>(Resource.Id.sliderWithOneThumb);
        private TextView TextView => FindViewById<TextView>(Resource.Id.text_view);
    }
}
