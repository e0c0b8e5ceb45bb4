using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Apps.TradeApp.SymbolOverview;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Apps.TradeApp.MarketDepth;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.MarketDepth;

/// <summary>
/// The depth of market page of one symbol: every level of its book, bids beside asks, as the quotes change.
/// </summary>
public class MarketDepthPageView : BaseFullScreenFragment<MarketDepthPageViewModel>
{
    protected override int LayoutId => Resource.Layout.market_depth_page;

    private DecoratedRecyclerView RowsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.market_depth_page_rows)!;

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<MarketDepthPageViewModel>, MarketDepthPageViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        RowsRecyclerView.SetViewHolderCreator((itemView, context) => new MarketDepthRowViewHolder(itemView, context));
        bindingSet.BindItemsSource(RowsRecyclerView, vm => vm.CollectionViewModel.Items);
    }
}
