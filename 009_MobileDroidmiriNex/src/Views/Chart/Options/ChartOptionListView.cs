/*
 * Full-screen page that lists chart options. It finds the main recycler view, installs
 * ChartOptionTemplateSelector so each option view model gets a matching row, then binds the list
 * to the nested OptionsList.
 */
using Android.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Chart.Options;

namespace Mobile.Droid.miriNex.Views.Chart.Options
{
    public class ChartOptionListView : BaseFullScreenFragment<IChartOptionsPageViewModel>
    {
        protected override int LayoutId => Resource.Layout.ChartOptionListView;

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseFragment<IChartOptionsPageViewModel>, IChartOptionsPageViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            var optionListView = view.FindViewById<DecoratedRecyclerView>(Resource.Id.MainRecyclerView);
            // Options that are neither boolean nor list options make the selector throw.
            optionListView.SetItemTemplateSelector(new ChartOptionTemplateSelector());
            bindingSet.BindItemsSource(optionListView, vm => vm.ChartOptionListViewModel.OptionsList);
        }
    }
}
