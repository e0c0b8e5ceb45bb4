/*
 * Binds one row of the pending-orders list to a PendingOrderViewModel. Most fields are text
 * already prepared by the view model. The side is the exception: it is turned into the localized
 * Buy or Sell word here. A tap anywhere on the row runs the row's ModifyCommand. OrdersTabView
 * creates these holders through the recycler view's creator.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Orders;

/// <summary>
/// One pending order row: symbol, side, type, size and entry price. A tap opens the order's modify screen.
/// </summary>
public class OrdersRecyclerViewHolder : BaseRecyclerViewHolder<PendingOrderViewModel>
{
    /// <summary>
    /// The holder binds through the binding context it is given, which is passed on to the base
    /// class.
    /// </summary>
    public OrdersRecyclerViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
    {
    }

    private TextView SymbolNameTextView => FindViewById<TextView>(Resource.Id.order_symbol_name_text_view);
    private TextView SideTextView => FindViewById<TextView>(Resource.Id.order_side_text_view);
    private TextView TypeTextView => FindViewById<TextView>(Resource.Id.order_type_text_view);
    private TextView SizeTextView => FindViewById<TextView>(Resource.Id.order_size_text_view);
    private TextView PriceTextView => FindViewById<TextView>(Resource.Id.order_price_text_view);
    private TextView ExpiryTextView => FindViewById<TextView>(Resource.Id.order_expiry_text_view);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<PendingOrderViewModel>, PendingOrderViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // A side equal to TradeSide.Buy shows the Buy word, and any other value shows Sell. The
        // click is bound to the whole item view, not to a single text view.
        bindingSet
            .BindText(SymbolNameTextView, vm => vm.SymbolName)
            .BindOneWay(SideTextView, (v, side) => v.Text = side == TradeSide.Buy ? MobileStrings.Buy : MobileStrings.Sell, vm => vm.Side)
            .BindText(TypeTextView, vm => vm.TypeText)
            .BindText(SizeTextView, vm => vm.SizeText)
            .BindText(PriceTextView, vm => vm.EntryPriceText)
            .BindText(ExpiryTextView, vm => vm.ExpiryText)
            .BindClick(view, vm => vm.ModifyCommand);
    }
}
