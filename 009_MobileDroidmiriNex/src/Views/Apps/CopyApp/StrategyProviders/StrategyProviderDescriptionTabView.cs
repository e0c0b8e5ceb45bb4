/*
 * Shows the strategy's description as the tab's content. It reuses the copy_list_item row layout
 * as the whole page and binds Description into its value text view.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Description;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.StrategyProviders
{
    /// <summary>
    /// The description tab: the provider's text about the strategy.
    /// </summary>
    public class StrategyProviderDescriptionTabView : TabFragment<IStrategyProviderDescriptionTabViewModel>
    {
        protected override int LayoutId => Resource.Layout.copy_list_item;

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IStrategyProviderDescriptionTabViewModel>, IStrategyProviderDescriptionTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The row layout's title text view gets no binding here.
            bindingSet.BindText(FindViewById<TextView>(Resource.Id.copyListItemValueTextView), vm => vm.Description);
        }
    }
}
