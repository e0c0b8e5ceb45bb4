using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Chart.Settings.Period;
using Mobile.ViewModels.Converters;

namespace Mobile.Droid.miriNex.Views.Chart.Settings.Period
{
    /// <summary>
    /// A tab of the period selector: the periods of the tab's kind as a list; tapping one selects it.
    /// </summary>
    public abstract class PeriodSelectorTabViewBase : TabFragment<IPeriodSelectorTabViewModel>
    {
        protected override int LayoutId => Resource.Layout.PeriodSelectorTabView;

        private DecoratedRecyclerView PeriodsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.PeriodsRecyclerView);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IPeriodSelectorTabViewModel>, IPeriodSelectorTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            PeriodsRecyclerView.SetViewHolderCreator((itemView, context) => new PeriodSelectorItemViewHolder(itemView, context));
            bindingSet.BindProperty(PeriodsRecyclerView, r => r.ItemsSource, vm => vm.Items, BindingMode.OneWay);
        }
    }

    /// <summary>
    /// One period row: its name, bold and selected while it is the chart's period.
    /// </summary>
    public class PeriodSelectorItemViewHolder : BaseRecyclerViewHolder<IPeriodSelectorItemViewModel>
    {
        public PeriodSelectorItemViewHolder(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        private TextView Title => FindViewById<TextView>(Resource.Id.PeriodTitle);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IPeriodSelectorItemViewModel>, IPeriodSelectorItemViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindText(Title, vm => vm.Period, ChartFramePeriodToStringConverter.Instance);
            bindingSet.BindTrueToBold(Title, vm => vm.IsSelected);
            bindingSet.BindProperty(Title, v => v.Selected, vm => vm.IsSelected);
            bindingSet.BindClickAndEnability(Title, vm => vm.SelectCommand);
        }
    }
}
