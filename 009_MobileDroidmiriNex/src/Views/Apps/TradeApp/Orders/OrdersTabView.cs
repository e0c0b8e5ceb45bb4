/*
 * Shows the pending-orders tab by binding a recycler list, a progress bar, an empty-list message
 * and a Cancel all button to OrdersTabViewModel. Each row is an OrdersRecyclerViewHolder, which
 * the recycler view's creator builds. The view model controls visibility through loading status,
 * emptiness and a visibility flag for the button. Localize sets only the fixed empty-state text
 * and the button title.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Orders;

/// <summary>
/// The pending orders tab: a row for each order, a loading indicator, the Cancel all button and an empty-state hint.
/// </summary>
public class OrdersTabView : TabFragment<OrdersTabViewModel>
{
    protected override int LayoutId => Resource.Layout.OrdersTabView;

    private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.SmallProgressBar);
    private DecoratedRecyclerView RecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.OrdersRecyclerView);
    private TextView EmptyListTextView => FindViewById<TextView>(Resource.Id.EmptyListTextView);
    private Button CancelAllButton => FindViewById<Button>(Resource.Id.CancelAllOrdersButton);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<OrdersTabViewModel>, OrdersTabViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // The creator is set before the items source is bound, so the recycler view can build rows
        // when the Orders list arrives; each new row gets its own holder with the item view and
        // binding context.
        RecyclerView.SetViewHolderCreator((itemView, context) => new OrdersRecyclerViewHolder(itemView, context));
        // The progress bar, the empty message and the Cancel all button are each shown or hidden
        // by their own view-model flag, so these flags can be true together. The button's click
        // and enabled state follow CancelAllCommand.
        bindingSet.BindItemsSource(RecyclerView, vm => vm.Orders)
            .BindVisibility(ProgressBar, vm => vm.LoadingStatusViewModel.IsLoading)
            .BindVisibility(EmptyListTextView, vm => vm.IsListEmpty)
            .BindClickAndEnability(CancelAllButton, vm => vm.CancelAllCommand)
            .BindVisibility(CancelAllButton, vm => vm.IsCancelAllCommandVisible);
    }

    protected override void Localize(View view)
    {
        base.Localize(view);
        // The empty-state text is fixed, but IsListEmpty alone decides whether it is shown.
        EmptyListTextView.Text = MobileStrings.EmptyStateBasic;
        CancelAllButton.Text = MobileStrings.CancelAll;
    }
}
