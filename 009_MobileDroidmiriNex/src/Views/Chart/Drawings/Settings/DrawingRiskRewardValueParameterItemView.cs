/*
 * Binds one money value of a risk/reward drawing to a numeric stepper that is validated on the way
 * in, with the value's name shown as the stepper's hint.
 */
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    /// <summary>
    /// The money a risk/reward drawing risks or earns: its value through validation (a refused value shows its error)
    /// and its name.
    /// </summary>
    public class DrawingRiskRewardValueParameterItemView : BaseRecyclerViewHolder<RiskRewardCalculationValuesParameterViewModel>
    {
        public DrawingRiskRewardValueParameterItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<RiskRewardCalculationValuesParameterViewModel>, RiskRewardCalculationValuesParameterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Both bindings target the same control. Value carries the amount through validation,
            // and Name appears only as the control's Hint, not as a separate label.
            bindingSet.BindWithValidation(NumericControl, vm => vm.Value)
                       .BindOneWay(NumericControl, (v, value) => v.Hint = value, vm => vm.Name);
        }

        /// <summary>
        /// PriceControlDataPrice comes from the price row layout, which the selector also gives
        /// these rows.
        /// </summary>
        private MaterialIncrementableNumericControl NumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.PriceControlDataPrice);
    }
}
