/*
 * Binds one side of a risk/reward drawing to a title and two numeric steppers, and writes both
 * stepper values back to the view model as they change.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels;
using Mobile.ViewModels.Converters;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    /// <summary>
    /// The lines of a risk/reward drawing's risk or reward side: its title, then its line width and dash, each written
    /// to the drawing as it is changed.
    /// </summary>
    public sealed class DrawingRiskRewardProtectionSettingsItemView : BaseRecyclerViewHolder<RiskRewardDrawingProtectionSettingsParameterViewModel>
    {
        public DrawingRiskRewardProtectionSettingsItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<RiskRewardDrawingProtectionSettingsParameterViewModel>, RiskRewardDrawingProtectionSettingsParameterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // LineWidth and LineDash pass through IntToDecimalConverter between each stepper's
            // Value and the view model. Because the mode is TwoWay, they pass both ways, and the
            // converter parameter is null. Both steppers share the one converter instance, and
            // each is found once by id while the chain is built.
            bindingSet.BindText(FindViewById<TextView>(Resource.Id.RiskRewardProtectionTitle), vm => vm.Name)
                      .BindProperty(FindViewById<MaterialIncrementableNumericControl>(Resource.Id.RiskRewardLineWidth), v => v.Value, vm => vm.LineWidth, IntToDecimalConverter.Instance, null, BindingMode.TwoWay)
                      .BindProperty(FindViewById<MaterialIncrementableNumericControl>(Resource.Id.RiskRewardLineDash), v => v.Value, vm => vm.LineDash, IntToDecimalConverter.Instance, null, BindingMode.TwoWay);
        }
    }
}
