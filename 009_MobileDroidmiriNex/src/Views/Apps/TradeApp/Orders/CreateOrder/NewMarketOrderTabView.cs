/*
 * Fills the market tab of the new-order page. It adds one market-range control to the controls
 * that NewOrderTabViewBase binds, and that control gets its own view model as data context. The
 * view model also decides whether the control is shown.
 */
using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// The market order tab of the new-order page: the shared order controls and the market range.
/// </summary>
public class NewMarketOrderTabView : NewOrderTabViewBase<INewMarketOrderTabViewModel>
{
    private MarketRangeControl MarketRangeControl => FindViewById<MarketRangeControl>(Resource.Id.marketRangeControl);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<INewMarketOrderTabViewModel>, INewMarketOrderTabViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // The range control binds against MarketRangeViewModel, not the tab's view model, and is
        // hidden whenever IsMarketRangeVisible is false.
        bindingSet
            .BindDataContext(MarketRangeControl, vm => vm.MarketRangeViewModel)
            .BindVisibility(MarketRangeControl, vm => vm.IsMarketRangeVisible);
    }
}
