/*
 * Defines two overview cards that the main tab hosts as data-bound child views. Each card names
 * its layout, gives its recycler view a factory for row holders, and then binds texts, visibility
 * and a list to its card view model. The row holders they create, SymbolPropertyViewHolder and
 * MarketDepthRowViewHolder, do the per-row binding. The depth card also turns a countdown into
 * hours, minutes and seconds text and shows it only while trading is not active.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Details;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.SymbolOverview;

/// <summary>
/// The overview's details card: the symbol's description, its inverted rate where it has one, and its properties (a name and a
/// value each).
/// </summary>
public class SymbolOverviewDetailsCardView : BindableView<SymbolOverviewDetailsCardView, ISymbolOverviewDetailsCardViewModel>
{
    public SymbolOverviewDetailsCardView(Context context, IAttributeSet attrs = null) : base(context, attrs)
    {
    }

    protected override int LayoutId => Resource.Layout.symbol_overview_details_card;

    protected override void CreateBindings(BindingDescriptionSet<SymbolOverviewDetailsCardView, ISymbolOverviewDetailsCardViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // The row factory is registered before BindItemsSource appears in the chain below. Each
        // property row becomes a SymbolPropertyViewHolder that binds its header and value.
        var properties = FindViewById<DecoratedRecyclerView>(Resource.Id.symbol_overview_details);
        properties.SetViewHolderCreator((itemView, context) => new SymbolPropertyViewHolder(itemView, context));
        // The inverted rate block shows or hides as a whole on IsInvertedRateVisible. Its bid and
        // ask texts put the Sell or Buy caption before the value. For example, a bid value of
        // 0.8123 reads "<Sell> 0.8123". The recycler view's items come from PropertiesBlock.
        bindingSet.BindText(FindViewById<TextView>(Resource.Id.symbol_overview_description), vm => vm.SymbolDescription)
            .BindVisibility(FindViewById<LinearLayout>(Resource.Id.symbol_overview_inverted_rate), vm => vm.IsInvertedRateVisible)
            .BindProperty(FindViewById<TextView>(Resource.Id.symbol_overview_inverted_bid), v => v.Text, vm => vm.InvertedRate.Bid.Value, bid => $"{MobileStrings.Sell} {bid}")
            .BindProperty(FindViewById<TextView>(Resource.Id.symbol_overview_inverted_ask), v => v.Text, vm => vm.InvertedRate.Ask.Value, ask => $"{MobileStrings.Buy} {ask}")
            .BindItemsSource(properties, vm => vm.PropertiesBlock);
    }
}

/// <summary>
/// The overview's depth card, shown where the symbol's category offers depth of market: while the market is closed, when the
/// next session starts and the time until then; the top levels of the book and the button that opens the depth page.
/// </summary>
public class SymbolOverviewMarketDepthCardView : BindableView<SymbolOverviewMarketDepthCardView, ISymbolOverviewMarketDepthCardViewModel>
{
    public SymbolOverviewMarketDepthCardView(Context context, IAttributeSet attrs = null) : base(context, attrs)
    {
    }

    protected override int LayoutId => Resource.Layout.symbol_overview_depth_card;

    /// <summary>
    /// The depth button is used by both CreateBindings and Localize.
    /// </summary>
    private Button DepthButton => FindViewById<Button>(Resource.Id.symbol_overview_depth_button);

    protected override void CreateBindings(BindingDescriptionSet<SymbolOverviewMarketDepthCardView, ISymbolOverviewMarketDepthCardViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // The lambda flips IsTradingActive, so the availability block shows only while trading is
        // not active. The countdown uses TotalHours cut to an int, so it does not wrap at a day.
        // For example, 1 day 2:03:04 becomes "26:03:04", and 45 minutes becomes "00:45:00". A null
        // TimeToNextOpenSession sets the text to null. Rows of the book come from
        // CollectionViewModel.Items through MarketDepthRowViewHolder.
        var rows = FindViewById<DecoratedRecyclerView>(Resource.Id.symbol_overview_depth);
        rows.SetViewHolderCreator((itemView, context) => new MarketDepthRowViewHolder(itemView, context));
        bindingSet.BindItemsSource(rows, vm => vm.CollectionViewModel.Items)
            .BindVisibility(FindViewById<LinearLayout>(Resource.Id.symbol_overview_depth_availability), vm => vm.MarketDepthTradingAvailabilityViewModel.IsTradingActive, active => !active)
            .BindText(FindViewById<TextView>(Resource.Id.symbol_overview_depth_next_session), vm => vm.MarketDepthTradingAvailabilityViewModel.StartTimeOfNextSessionText)
            .BindProperty(FindViewById<TextView>(Resource.Id.symbol_overview_depth_time_to_session), v => v.Text, vm => vm.MarketDepthTradingAvailabilityViewModel.TimeToNextOpenSession,
                time => time is { } t ? $"{(int)t.TotalHours:00}:{t.Minutes:00}:{t.Seconds:00}" : null)
            .BindClickAndEnability(DepthButton, vm => vm.NavigateToMarketDepthPageCommand);
    }

    /// <summary>
    /// Only the button caption is fixed; every other text on this card is bound.
    /// </summary>
    protected override void Localize()
    {
        base.Localize();
        DepthButton.Text = MobileStrings.DepthOfMarket;
    }
}
