using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Chart.Settings.Period;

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
    /// One period row: its name, bold and selected while it is the chart's period; its star, checked while it is a
    /// favourite, adds or removes it.
    /// </summary>
    public class PeriodSelectorItemViewHolder : BaseRecyclerViewHolder<IPeriodSelectorItemViewModel>
    {
        public PeriodSelectorItemViewHolder(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        private TextView Title => FindViewById<TextView>(Resource.Id.PeriodTitle);
        private CheckBox Favorite => FindViewById<CheckBox>(Resource.Id.PeriodFavorite);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IPeriodSelectorItemViewModel>, IPeriodSelectorItemViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindText(Title, vm => vm.Title);
            bindingSet.BindTrueToBold(Title, vm => vm.IsSelected);
            bindingSet.BindProperty(Title, v => v.Selected, vm => vm.IsSelected);
            bindingSet.BindClickAndEnability(Title, vm => vm.SelectCommand);
            bindingSet.BindChecked(Favorite, vm => vm.IsFavorite);
            bindingSet.BindClick(Favorite, vm => vm.ToggleFavoriteCommand);
        }
    }
}
