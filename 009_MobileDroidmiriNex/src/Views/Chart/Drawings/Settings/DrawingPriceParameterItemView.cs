/*
 * Row holder for a price parameter of a drawing. It drives one incrementable numeric control
 * entirely from the view model, so its precision, value, editability and hint all come from
 * bindings.
 */
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    public class DrawingPriceParameterItemView : BaseRecyclerViewHolder<PriceParameterViewModel>
    {
        public DrawingPriceParameterItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }
        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<PriceParameterViewModel>, PriceParameterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // All four bindings target the same control. The value goes through BindWithValidation
            // with StepSize as its extra argument, while the digit count, enabled state and hint
            // are pushed one way from MaxDigitsAfterDot, Editable and Name.
            bindingSet.BindOneWay(MaterialIncrementableNumericControl, (v, value) => v.MaxDigitsAfterDot = value, vm => vm.MaxDigitsAfterDot)
                       .BindWithValidation(MaterialIncrementableNumericControl, vm => vm.Value, null, vm => vm.StepSize)
                       .BindOneWay(MaterialIncrementableNumericControl, (v, isEditable) => v.Enabled = isEditable, vm => vm.Editable)
                       .BindOneWay(MaterialIncrementableNumericControl, (v, value) => v.Hint = value, vm => vm.Name);
        }

        private MaterialIncrementableNumericControl MaterialIncrementableNumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.PriceControlDataPrice);
    }
}
