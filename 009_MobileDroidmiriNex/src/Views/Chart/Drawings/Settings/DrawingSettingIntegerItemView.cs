/*
 * Row holder for an integer drawing setting, shown in a decimal-based incrementable numeric
 * control. Bindings convert the view model's int value, bounds and step to decimal, and its Name
 * becomes the hint. Whole-number display is enforced by clearing fractional digits when the row
 * attaches to a window.
 */
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Converters;
using Mobile.Droid.miriNex.Views.Controls;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    public class DrawingSettingIntegerItemView : BaseRecyclerViewHolder<DrawingNumberParameterViewModel<int>>
    {
        public DrawingSettingIntegerItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }        
        /// <summary>
        /// The base is called first, and this row's bindings are then added to the same set.
        /// </summary>
        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<DrawingNumberParameterViewModel<int>>, DrawingNumberParameterViewModel<int>> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The value is written back to the view model; the other bindings are one way. The int values are widened
            // to decimal for the control. A null MinValue falls back to zero, while MaxValue has no fallback.
            bindingSet.BindProperty(IncrementableNumericControl, v => v.Value, vm => vm.Value, IntToDecimalConverter.Instance, null, Core.Binding.Bindings.BindingMode.TwoWay)
                       .BindPropertyWithFallback(IncrementableNumericControl, v => v.MinValue, vm => vm.MinValue, NullableIntToDecimalConverter.Instance, decimal.Zero, Core.Binding.Bindings.BindingMode.OneWay)
                       .BindProperty(IncrementableNumericControl, v => v.MaxValue, vm => vm.MaxValue, NullableIntToDecimalConverter.Instance, null, Core.Binding.Bindings.BindingMode.OneWay)
                       .BindProperty(IncrementableNumericControl, v => v.StepSize, vm => vm.StepSize, IntToDecimalConverter.Instance, null, Core.Binding.Bindings.BindingMode.OneWay)
                       .BindOneWay(IncrementableNumericControl, (v, value) => v.Hint = value, vm => vm.Name);
        }

        /// <summary>
        /// MaxDigitsAfterDot is set here rather than bound. Allowing zero digits after the dot
        /// keeps a value such as 15 displayed as a whole number, which matches the int-typed view
        /// model.
        /// </summary>
        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            IncrementableNumericControl.MaxDigitsAfterDot = 0;
        }

        /// <summary>
        /// This is an expression-bodied property, so each use in the bindings and in
        /// OnAttachedToWindow runs its own FindViewById lookup.
        /// </summary>
        private MaterialIncrementableNumericControl IncrementableNumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.IncrementableNumericControl);
    }
}
