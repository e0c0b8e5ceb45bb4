/*
 * Row for a chart option chosen from a list: a name label and a ComboBox filled from OptionsList,
 * with its selection bound to SelectedOption. ChartOptionTemplateSelector creates it for view type
 * 2 with the ChartListOption layout.
 */
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Chart.Options;

namespace Mobile.Droid.miriNex.Views.Chart.Options
{
    public class ChartListOptionRecyclerViewHolder : BaseRecyclerViewHolder<IChartListOptionViewModel>
    {
        #region Controls

        private TextView NameTextView => FindViewById<TextView>(Resource.Id.NameTextView);

        private ComboBox ComboBox => FindViewById<ComboBox>(Resource.Id.ComboBox);

        #endregion

        #region Constructors

        public ChartListOptionRecyclerViewHolder(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        #endregion

        #region Methods

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<IChartListOptionViewModel>, IChartListOptionViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Each entry is shown as plain text using the string itself. For example, an option
            // "Candles" is displayed as "Candles". The adapter is set up before the ComboBox is
            // bound to its items.
            ComboBox.Adapter.SetPlainTextItemView<string>(s => s);
            // The name is read once, while the option list and selection stay bound.
            bindingSet.BindText(NameTextView, vm => vm.Name, BindingMode.OneTime)
                      .BindComboBox(ComboBox, vm => vm.OptionsList, vm => vm.SelectedOption);
        }

        #endregion
    }
}
