/*
 * Shows the watchlist tab as one recycler list made of three parts: a header row, symbol rows with
 * spark charts, and a footer row. The fragment first registers a holder factory for each part. It
 * then binds the header, the items and the footer.
 */
using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Watchlists;

/// <summary>
/// The watchlist tab: the selected watchlist's symbol rows, with the watchlist selector as header
/// and the add-symbols button as footer.
/// </summary>
public class WatchlistTabView : TabFragment<IWatchlistTabViewModel>
{
    protected override int LayoutId => Resource.Layout.watchlist_tab_view;

    /// <summary>
    /// The null-forgiving operator assumes the layout always contains this ID.
    /// </summary>
    private DecoratedRecyclerView WatchlistRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.watchlist_recycler_view)!;

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IWatchlistTabViewModel>, IWatchlistTabViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // Each call returns the recycler view, so the three factories can be chained.
        WatchlistRecyclerView.SetViewHolderCreator((itemView, context) => new WatchlistItemWithSparkChartRecyclerViewHolder(itemView, context))
            .SetHeaderViewHolderCreator((itemView, context) => new WatchlistHeaderRecyclerViewHolder(itemView, context))
            .SetFooterViewHolderCreator((itemView, context) => new WatchlistFooterRecyclerViewHolder(itemView, context));

        // The header and the footer are both given HeaderViewModel as their context. The rows come
        // from the selected list's Items.
        bindingSet
            .BindHeaderContext(WatchlistRecyclerView, vm => vm.HeaderViewModel)
            .BindItemsSource(WatchlistRecyclerView, vm => vm.WatchlistSymbolList.Items)
            .BindFooterContext(WatchlistRecyclerView, vm => vm.HeaderViewModel);
    }
}
