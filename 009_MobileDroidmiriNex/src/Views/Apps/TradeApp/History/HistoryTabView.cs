using System.Globalization;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.History;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.History;

/// <summary>
/// The trade app's history tab; the layout and bindings come from the base class.
/// </summary>
public class HistoryTabView : HistoryTabViewBase<MainHistoryTabViewModel>;

/// <summary>
/// The symbol overview's history tab: the deals of its symbol, shown as the trade app's history tab shows them.
/// </summary>
public class SymbolHistoryTabView : HistoryTabViewBase<SymbolHistoryTabViewModel>;

/// <summary>
/// A history tab: the period caption and realized profit of the shown deals over the list of
/// closing deals, with a loading indicator.
/// </summary>
public abstract class HistoryTabViewBase<TViewModel> : TabFragment<TViewModel>
    where TViewModel : HistoryTabViewModelBase
{
    protected override int LayoutId => Resource.Layout.HistoryTabView;

    private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.SmallProgressBar);
    private TextView FilterDescriptionTextView => FindViewById<TextView>(Resource.Id.history_filter_description_text_view);
    private TextView RealizedPlTextView => FindViewById<TextView>(Resource.Id.history_realized_pl_text_view);
    private DecoratedRecyclerView RecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.HistoryRecyclerView);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<TViewModel>, TViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        RecyclerView.SetViewHolderCreator((itemView, context) => new DealRecyclerViewHolder(itemView, context));
        bindingSet.BindItemsSource(RecyclerView, vm => vm.Items)
            .BindVisibility(ProgressBar, vm => vm.LoadingStatusViewModel.IsLoading)
            .BindText(FilterDescriptionTextView, vm => vm.FilterDescriptionString)
            .BindText(RealizedPlTextView, vm => vm.RealizedPLFormatted);
    }
}

/// <summary>
/// One closing deal: symbol, side, closed size, close price and net profit. A tap opens the deal's details.
/// </summary>
public class DealRecyclerViewHolder : BaseRecyclerViewHolder<DealViewModel>
{
    public DealRecyclerViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
    {
    }

    private TextView SymbolNameTextView => FindViewById<TextView>(Resource.Id.deal_symbol_name_text_view);
    private TextView SideTextView => FindViewById<TextView>(Resource.Id.deal_side_text_view);
    private TextView SizeTextView => FindViewById<TextView>(Resource.Id.deal_size_text_view);
    private TextView PriceTextView => FindViewById<TextView>(Resource.Id.deal_price_text_view);
    private TextView NetProfitTextView => FindViewById<TextView>(Resource.Id.deal_net_profit_text_view);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<DealViewModel>, DealViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet
            .BindOneWay(SymbolNameTextView, (v, deal) => v.Text = deal?.Symbol?.Name, vm => vm.Deal)
            .BindOneWay(SideTextView, (v, deal) => v.Text = deal == null ? null : deal.TradeSide == TradeSide.Buy ? MobileStrings.Buy : MobileStrings.Sell, vm => vm.Deal)
            .BindOneWay(SizeTextView, (v, deal) => v.Text = deal?.ClosedSize?.Volume.ToString("#,0.##", CultureInfo.CurrentCulture), vm => vm.Deal)
            .BindOneWay(PriceTextView, (v, deal) => v.Text = deal?.ExecutionPrice?.ToString(CultureInfo.CurrentCulture), vm => vm.Deal)
            .BindOneWay(NetProfitTextView, (v, deal) => v.Text = deal?.NetProfit.ToString("0.00", CultureInfo.CurrentCulture), vm => vm.Deal)
            .BindClick(view, vm => vm.ShowDetailsCommand);
    }
}
