/*
 * Footer row for the watchlist-editing list. It binds one button to the edit view model's
 * add-symbols command and sets the button's label from a broker-specific strings provider. Both
 * steps run after the base holder's own bindings and localization.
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

public class EditWatchlistFooterRecyclerViewHolder
    : BaseRecyclerViewHolder<IEditWatchlistViewModel>
{
    public EditWatchlistFooterRecyclerViewHolder(View itemView, IAndroidBindingContext context)
        : base(itemView, context)
    {
    }

    /// <summary>
    /// The button is looked up by id on each access rather than cached, and the null-forgiving
    /// operator assumes the footer layout contains this id.
    /// </summary>
    private MaterialButton AddSymbolsToWatchlistButton => FindViewById<MaterialButton>(Resource.Id.add_symbols_to_watchlist_button)!;

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IEditWatchlistViewModel>, IEditWatchlistViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // The helper binds the button's click, and by its name its enabled state, to
        // AddSymbolsCommand on the bound edit view model.
        bindingSet.BindClickAndEnability(AddSymbolsToWatchlistButton, vm => vm.AddSymbolsCommand);
    }

    protected override void Localize(View view)
    {
        base.Localize(view);

        // The label is set in code after base localization, from the broker-specific provider
        // rather than from the layout.
        AddSymbolsToWatchlistButton.Text = CommonInfrastructureServices.BrokerSpecificStringsProvider.AddSymbols;
    }
}
