/*
 * A bindable view with a title, a LazyNumericControl and a slider, all driven by an
 * ISliderViewModel. The numeric field and the slider are both bound to the view model's Value, so
 * a change in one reaches the other through the view model. The slider's range comes from the view
 * model's MinValue and MaxValue. The Text property is copied into the title when Localize runs.
 */
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;
using Core.Binding;
using Core.Binding.BindingContext;
using DroidInfrastructureServices = Mobile.Droid.Infrastructure.DroidInfrastructureServices;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Controls.Slider;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.MaterialSliderWithNumericControl")]
    public class MaterialSliderWithNumericControl : BindableView<MaterialSliderWithNumericControl, ISliderViewModel>
    {
        public MaterialSliderWithNumericControl(Context context) : base(context, null)
        {
        }

        public MaterialSliderWithNumericControl(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
        {
        }

        /// <summary>
        /// Layout inflated by BindableView; it must contain the textViewTitle, numericControl and
        /// slider ids used below.
        /// </summary>
        protected override int LayoutId => Resource.Layout.holder_control_slider_with_numeric_value;
        /// <summary>
        /// Only shown in the title on the next Localize call; setting it later does not update the
        /// title by itself.
        /// </summary>
        public string? Text { get; set; }

        protected override void OnLayoutReady()
        {
            base.OnLayoutReady();
            // Null-conditional because FindViewById returns null if the layout has no
            // numericControl.
            NumericControl?.SetTextHorizontalGravity(DroidInfrastructureServices.LtrControlsGravityService.GravityEnd);
        }

        protected override void Localize()
        {
            base.Localize();
            TitleTextView.Text = Text;
        }

        protected override void CreateBindings(BindingDescriptionSet<MaterialSliderWithNumericControl, ISliderViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            // Both controls bind to the same vm.Value, which keeps the typed number and the thumb
            // position matched.
            bindingSet.BindProperty(NumericControl, v => v.Value, vm => vm.Value)
                .BindProperty(Slider, v => v.Value, vm => vm.Value)
                .BindProperty(Slider, v => v.MinValue, vm => vm.MinValue)
                .BindProperty(Slider, v => v.MaxValue, vm => vm.MaxValue);
        }

        private TextView TitleTextView => FindViewById<TextView>(Resource.Id.textViewTitle);
        private LazyNumericControl NumericControl => FindViewById<LazyNumericControl>(Resource.Id.numericControl);
        private SliderWithOneThumb Slider => FindViewById<SliderWithOneThumb>(Resource.Id.slider);
    }
}
