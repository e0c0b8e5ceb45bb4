using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.StrategyProviders
{
    /// <summary>
    /// The overview tab: the strategy's main figures and the start-copying button.
    /// </summary>
    public class StrategyProviderOverviewTabView : TabFragment<IStrategyProviderOverviewTabViewModel>
    {
        protected override int LayoutId => Resource.Layout.strategy_provider_overview_tab_view;

        private Button StartCopyingButton => FindViewById<Button>(Resource.Id.strategyStartCopyingButton);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IStrategyProviderOverviewTabViewModel>, IStrategyProviderOverviewTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            StrategyProviderMainDetailsBindings.Bind(bindingSet, view, vm => vm.DetailsCard.MainDetailsViewModel);
            bindingSet.BindText(StartCopyingButton, vm => vm.StartCopying.Caption)
                .BindClickAndEnability(StartCopyingButton, vm => vm.StartCopying.Command);
        }
    }
}
