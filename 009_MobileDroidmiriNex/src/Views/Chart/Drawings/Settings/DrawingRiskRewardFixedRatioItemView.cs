/*
 * Binds the fixed-ratio row's three controls to its view model: two texts shown from it and one
 * switch that writes back to it.
 */
using Android.Views;
using Android.Widget;
using Google.Android.Material.SwitchMaterial;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels;
using Core.Binding.Bindings;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    /// <summary>
    /// The fixed risk/reward ratio row: its title, a switch that keeps the drawing's ratio, and the ratio.
    /// </summary>
    public sealed class DrawingRiskRewardFixedRatioItemView : BaseRecyclerViewHolder<RiskRewardFixedRatioParameterViewModel>
    {
        public DrawingRiskRewardFixedRatioItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<RiskRewardFixedRatioParameterViewModel>, RiskRewardFixedRatioParameterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Each Bind call returns the set, so the three bindings chain. Only the switch is
            // TwoWay, so toggling it sets IsFixedRatio, while Name and RatioText only flow to the
            // screen.
            bindingSet.BindText(FindViewById<TextView>(Resource.Id.DrawingParameterSwitchText), vm => vm.Name)
                      .BindChecked(FindViewById<SwitchMaterial>(Resource.Id.DrawingParameterSwitch), vm => vm.IsFixedRatio, BindingMode.TwoWay)
                      .BindText(FindViewById<TextView>(Resource.Id.RiskRewardRatioText), vm => vm.RatioText);
        }
    }
}
