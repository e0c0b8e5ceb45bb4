/*
 * Sets up a whole-number stepper for a drawing's opacity. Its bounds come from the view model, its
 * value is two-way, and the row's name is shown as the hint.
 */
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Converters;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    /// <summary>
    /// Row of a drawing's opacity: a whole-number field of the percentage within the row's bounds, written back to the
    /// drawing.
    /// </summary>
    public sealed class DrawingSettingOpacityItemView : BaseRecyclerViewHolder<ISliderOpacityParameterViewModel>
    {
        public DrawingSettingOpacityItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<ISliderOpacityParameterViewModel>, ISliderOpacityParameterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Set directly on the control rather than bound, before any binding is added, so the
            // field offers no decimal places. The bound values then cross IntToDecimalConverter.
            IncrementableNumericControl.MaxDigitsAfterDot = 0;
            // MinValue and MaxValue are OneWay because the row only reads its bounds. Value is
            // TwoWay, so a stepped or typed percentage reaches the view model.
            bindingSet.BindProperty(IncrementableNumericControl, v => v.MinValue, vm => vm.MinValue, IntToDecimalConverter.Instance, null, Core.Binding.Bindings.BindingMode.OneWay)
                       .BindProperty(IncrementableNumericControl, v => v.MaxValue, vm => vm.MaxValue, IntToDecimalConverter.Instance, null, Core.Binding.Bindings.BindingMode.OneWay)
                       .BindProperty(IncrementableNumericControl, v => v.Value, vm => vm.Value, IntToDecimalConverter.Instance, null, Core.Binding.Bindings.BindingMode.TwoWay)
                       .BindOneWay(IncrementableNumericControl, (v, value) => v.Hint = value, vm => vm.Name);
        }

        /// <summary>
        /// Looked up again on every read; it is read five times while the bindings are built.
        /// </summary>
        private MaterialIncrementableNumericControl IncrementableNumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.IncrementableNumericControl);
    }
}
