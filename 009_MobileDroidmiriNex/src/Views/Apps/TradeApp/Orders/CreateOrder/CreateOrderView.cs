using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// The new-order page: the market, limit, stop and stop-limit tabs that the page's tab collection
/// gives, under the symbol's status message while the symbol's state calls for one.
/// </summary>
public class CreateOrderView : BaseFullScreenTabbedFragment<CreateOrderViewModel>
{
    protected override int LayoutId => Resource.Layout.CreateOrderView;

    private TextView SymbolStatusMessageTextView => FindViewById<TextView>(Resource.Id.symbolStatusMessageTextView);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<CreateOrderViewModel>, CreateOrderViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet
            .BindText(SymbolStatusMessageTextView, vm => ((ISymbolStatusMessageViewModel)vm.SymbolStatusMessageViewModel).Message)
            .BindVisibility(SymbolStatusMessageTextView, vm => ((ISymbolStatusMessageViewModel)vm.SymbolStatusMessageViewModel).IsMessageVisible);
    }
}
