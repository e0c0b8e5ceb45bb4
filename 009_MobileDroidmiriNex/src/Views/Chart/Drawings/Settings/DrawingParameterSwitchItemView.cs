/*
 * Row holder for a boolean drawing parameter, showing its Name beside a Material switch whose
 * checked state follows Value.
 */
using Android.Views;
using Android.Widget;
using Google.Android.Material.SwitchMaterial;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    public class DrawingParameterSwitchItemView : BaseRecyclerViewHolder<SwitchBooleanParameterViewModel>
    {
        public DrawingParameterSwitchItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }
        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<SwitchBooleanParameterViewModel>, SwitchBooleanParameterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Unlike the title, the switch is bound TwoWay, so flipping it writes the new state
            // back into Value as well as reflecting changes made in the view model.
            bindingSet.BindText(TitleView, vm => vm.Name)
                       .BindChecked(Switch, vm => vm.Value, Core.Binding.Bindings.BindingMode.TwoWay);
        }

        /// <summary>
        /// Looked up on each access, with no cached reference.
        /// </summary>
        private SwitchMaterial Switch => FindViewById<SwitchMaterial>(Resource.Id.DrawingParameterSwitch);

        private TextView TitleView => FindViewById<TextView>(Resource.Id.DrawingParameterSwitchText);
    }
}
