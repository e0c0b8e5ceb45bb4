/*
 * Row for a yes/no chart option: a name and a switch whose checked state is bound to IsSelected.
 * ChartOptionTemplateSelector creates this row for view type 1 with the ChartBooleanOption layout.
 */
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using Core.Binding.Bindings;
using Google.Android.Material.SwitchMaterial;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Options;

namespace Mobile.Droid.miriNex.Views.Chart.Options
{
    public class ChartBooleanOptionRecyclerViewHolder : BaseRecyclerViewHolder<IChartBooleanOptionViewModel>
    {
        #region Controls

        private TextView NameTextView => FindViewById<TextView>(Resource.Id.NameTextView);

        /// <summary>
        /// FindViewById runs again on every access; nothing is cached.
        /// </summary>
        private SwitchMaterial Switch => FindViewById<SwitchMaterial>(Resource.Id.Switch);

        #endregion

        #region Constructors

        public ChartBooleanOptionRecyclerViewHolder(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        #endregion

        #region Methods

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<IChartBooleanOptionViewModel>, IChartBooleanOptionViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The name is bound OneTime, so it is read when bound, and later changes to Name do
            // not update the label.
            bindingSet.BindText(NameTextView, vm => vm.Name, BindingMode.OneTime)
                      .BindChecked(Switch, vm => vm.IsSelected);
        }

        #endregion
    }
}
