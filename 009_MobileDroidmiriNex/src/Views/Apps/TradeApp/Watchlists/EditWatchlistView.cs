/*
 * Full-screen fragment for editing a watchlist. Once the layout exists, it builds a drag callback
 * and an ItemTouchHelper attached to the recycler. Binding then wires each row to an item holder
 * that receives that helper, and the footer to the whole view model. Both touch objects are
 * disposed when the layout is destroyed. Row holders must be created after OnLayoutCreated,
 * because the row factory passes the helper with a null-forgiving operator.
 */
using Core.Binding.BindingContext;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Android.Runtime;
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using R = Mobile.Droid.miriNex.Resource;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Watchlists;

public class EditWatchlistView : BaseFullScreenFragment<EditWatchlistViewModel>
{
    private EditWatchlistViewCallback? _editWatchlistViewCallback;
    private ItemTouchHelper? _itemTouchHelper;

    protected override int LayoutId => R.Layout.edit_watchlist_view;

    private DecoratedRecyclerView EditWatchListRecycler => FindViewById<DecoratedRecyclerView>(Resource.Id.edit_watchlist_sorting_symbols_recycler)!;

    protected override void OnLayoutCreated()
    {
        base.OnLayoutCreated();

        // On drop, the callback finds the view model through the footer's data context, which is
        // why the footer is bound to the view model below.
        _editWatchlistViewCallback = new EditWatchlistViewCallback();

        _itemTouchHelper = new ItemTouchHelper(_editWatchlistViewCallback);
        _itemTouchHelper.AttachToRecyclerView(EditWatchListRecycler);
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<EditWatchlistViewModel>, EditWatchlistViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // The lambda reads _itemTouchHelper when each row holder is created, not when the creator
        // is registered.
        EditWatchListRecycler.SetViewHolderCreator((itemView, context) => new EditWatchlistItemRecyclerViewHolder(itemView, context, _itemTouchHelper!))
            .SetFooterViewHolderCreator((itemView, context) => new EditWatchlistFooterRecyclerViewHolder(itemView, context));

        bindingSet.BindItemsSource(EditWatchListRecycler, vm => vm.Items)
            .BindFooterContext(EditWatchListRecycler, vm => vm);
    }

    protected override void OnLayoutDestroy()
    {
        // Both objects are disposed before the base teardown runs.
        _editWatchlistViewCallback?.Dispose();
        _itemTouchHelper?.Dispose();
            
        base.OnLayoutDestroy();
    }
}
