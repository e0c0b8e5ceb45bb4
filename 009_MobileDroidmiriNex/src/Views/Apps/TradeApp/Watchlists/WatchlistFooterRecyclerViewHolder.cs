/*
 * Footer row for the watchlist list. It has the same add-symbols button as the editing footer, but
 * takes the command from the watchlist header view model. The button is labelled with the
 * broker-specific add-symbols string.
 */
using Core.Binding.BindingContext;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Google.Android.Material.Button;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Infrastructure;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Watchlists;

public class WatchlistFooterRecyclerViewHolder
    : BaseRecyclerViewHolder<IWatchlistHeaderViewModel>
{
    public WatchlistFooterRecyclerViewHolder(View itemView, IAndroidBindingContext context)
        : base(itemView, context)
    {
    }

    /// <summary>
    /// Looked up by id on every access; the null-forgiving operator assumes the footer layout
    /// contains it.
    /// </summary>
    private MaterialButton AddSymbolsToWatchlistButton => FindViewById<MaterialButton>(Resource.Id.add_symbols_to_watchlist_button)!;

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IWatchlistHeaderViewModel>, IWatchlistHeaderViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // Here the command comes from IWatchlistHeaderViewModel, unlike the editing footer, which
        // uses the edit view model.
        bindingSet.BindClickAndEnability(AddSymbolsToWatchlistButton, vm => vm.AddSymbolsCommand);
    }

    protected override void Localize(View view)
    {
        base.Localize(view);

        // The text is set after base localization, from the broker-specific provider rather than
        // the layout.
        AddSymbolsToWatchlistButton.Text = CommonInfrastructureServices.BrokerSpecificStringsProvider.AddSymbols;
    }
}
