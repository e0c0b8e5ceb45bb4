/*
 * Builds the symbol overview's main tab from one shared layout. A generic base binds every card
 * the two variants share. The base wires the details and depth card views to their own view
 * models, points two recycler views at row holder factories, and binds the remaining cards
 * directly. Two subclasses add the bid and ask texts at the top; the quick trade one also shows
 * and binds the quick trade view. Below them are the row holders used by these lists and by the
 * card views. There is a name and value base with two subclasses, a four-text session row, and a
 * book level row.
 */
using System.Globalization;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Symbols.Trade;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.MarketDepth;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;
using Mobile.ViewModels.Symbols.Info;
using Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.SymbolOverview;

/// <summary>
/// The overview's main tab: its cards one under another, each bound once the tab has made it: the quotes, the
/// details, the trading sessions, the day's statistics, the sentiment, the latest news, the depth of market (its
/// button opens the depth page) and the price alerts.
/// </summary>
public abstract class SymbolOverviewMainTabViewBase<TViewModel> : TabFragment<TViewModel> where TViewModel : SymbolOverviewMainTabViewModelBase
{
    /// <summary>
    /// Both subclasses use this one layout. Only SymbolOverviewQuickTradeMainTabView makes the
    /// quick trade view visible.
    /// </summary>
    protected override int LayoutId => Resource.Layout.symbol_overview_main_tab;

    /// <summary>
    /// The ! only silences the nullable warning. A missing id still returns null and fails at the
    /// first member access. Inside this class, View&lt;X&gt;(id) calls this method, while plain
    /// View still names the Android type.
    /// </summary>
    protected T View<T>(int id) where T : View => FindViewById<T>(id)!;

    /// <summary>
    /// The result is the side caption, a space, and the quote's formatted price. For example, a
    /// quote formatting as 1.2345 gives "&lt;side&gt; 1.2345". A null quote leaves just the caption
    /// and a trailing space, because null interpolates as empty.
    /// </summary>
    protected static string QuoteText(string side, Quote? quote) => $"{side} {quote?.GetFormattedPrice()}";

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<TViewModel>, TViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // Both factories are set before BindItemsSource in the chain below, so each session row
        // becomes a TradingSessionViewHolder and each statistic a TradeStatisticViewHolder.
        View<DecoratedRecyclerView>(Resource.Id.symbol_overview_sessions).SetViewHolderCreator((itemView, context) => new TradingSessionViewHolder(itemView, context));
        View<DecoratedRecyclerView>(Resource.Id.symbol_overview_statistics).SetViewHolderCreator((itemView, context) => new TradeStatisticViewHolder(itemView, context));

        // The details and depth cards receive their own view models as data context and do their
        // own bindings. The depth card is also hidden when IsEnabledForSymbol is false. The
        // description view takes both its text and its visibility from the same card view model.
        // The sentiment card is shown for every Visibility value except Gone. Its texts read, for
        // example, "<Buy> 60%" and "<Sell> 40%" for percentages of 60 and 40. The news title is
        // both the event name and the button that runs ShowDetailsCommand. The two alert buttons
        // run the alert card's commands.
        bindingSet
            .BindDataContext(View<SymbolOverviewDetailsCardView>(Resource.Id.symbol_overview_details_card), vm => vm.SymbolOverviewDetailsCardViewModel)
            .BindText(View<TextView>(Resource.Id.symbol_overview_symbol_description), vm => vm.SymbolOverviewSymbolDescriptionCardViewModel.DescriptionHtml)
            .BindVisibility(View<View>(Resource.Id.symbol_overview_symbol_description), vm => vm.SymbolOverviewSymbolDescriptionCardViewModel.IsVisible)
            .BindItemsSource(View<DecoratedRecyclerView>(Resource.Id.symbol_overview_sessions), vm => vm.SymbolOverviewMarketHoursCardViewModel.TradeSessions)
            .BindItemsSource(View<DecoratedRecyclerView>(Resource.Id.symbol_overview_statistics), vm => vm.SymbolOverviewTradeStatisticsCardViewModel.Items)
            .BindVisibility(View<View>(Resource.Id.symbol_overview_sentiment), vm => vm.SymbolOverviewSentimentsCardViewModel.Visibility, visibility => visibility != SymbolSentimentVisibility.Gone)
            .BindProperty(View<TextView>(Resource.Id.symbol_overview_sentiment_buy), v => v.Text,
                vm => vm.SymbolOverviewSentimentsCardViewModel.BuyPercentage, percentage => $"{MobileStrings.Buy} {percentage}%")
            .BindProperty(View<TextView>(Resource.Id.symbol_overview_sentiment_sell), v => v.Text,
                vm => vm.SymbolOverviewSentimentsCardViewModel.SellPercentage, percentage => $"{MobileStrings.Sell} {percentage}%")
            .BindVisibility(View<View>(Resource.Id.symbol_overview_news), vm => vm.SymbolOverviewNewsCardViewModel.IsVisible)
            .BindText(View<TextView>(Resource.Id.symbol_overview_news_title), vm => vm.SymbolOverviewNewsCardViewModel.MainNewsInfoViewModel.EconomicEventInfo.Name)
            .BindClickAndEnability(View<View>(Resource.Id.symbol_overview_news_title), vm => vm.SymbolOverviewNewsCardViewModel.ShowDetailsCommand)
            .BindClickAndEnability(View<Button>(Resource.Id.symbol_overview_news_more), vm => vm.SymbolOverviewNewsCardViewModel.MoreEventsCommand)
            .BindDataContext(View<SymbolOverviewMarketDepthCardView>(Resource.Id.symbol_overview_depth_card), vm => vm.SymbolOverviewMarketDepthCardViewModel)
            .BindVisibility(View<View>(Resource.Id.symbol_overview_depth_card), vm => vm.SymbolOverviewMarketDepthCardViewModel.IsEnabledForSymbol)
            .BindClickAndEnability(View<Button>(Resource.Id.symbol_overview_new_alert), vm => vm.SymbolOverviewPriceAlertCardViewModel.NewPriceAlertViewCommand)
            .BindClickAndEnability(View<Button>(Resource.Id.symbol_overview_all_alerts), vm => vm.SymbolOverviewPriceAlertCardViewModel.ViewAllPriceAlertsCommandAsync);
    }

    /// <summary>
    /// These three buttons have no bound text, so their captions are written here after the base
    /// captions.
    /// </summary>
    protected override void Localize(View view)
    {
        base.Localize(view);
        View<Button>(Resource.Id.symbol_overview_news_more).Text = MobileStrings.AllEvents;
        View<Button>(Resource.Id.symbol_overview_new_alert).Text = MobileStrings.CreatePriceAlert;
        View<Button>(Resource.Id.symbol_overview_all_alerts).Text = MobileStrings.PriceAlerts;
    }
}

/// <summary>
/// The main tab with the regular trade card: its quotes head the tab.
/// </summary>
public class SymbolOverviewMainTabView : SymbolOverviewMainTabViewBase<SymbolOverviewRegularTradeMainTabViewModel>
{
    /// <summary>
    /// The bid sits beside the Sell caption and the ask beside Buy, since the bid is the price a
    /// seller gets. Both texts go through QuoteText, so a missing quote leaves only the caption.
    /// </summary>
    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<SymbolOverviewRegularTradeMainTabViewModel>, SymbolOverviewRegularTradeMainTabViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);
        bindingSet.BindProperty(View<TextView>(Resource.Id.symbol_overview_bid), v => v.Text, vm => vm.SymbolOverviewMainCardViewModel.SymbolTradeHeaderViewModel.QuotesViewModel.Bid, bid => QuoteText(MobileStrings.Sell, bid))
            .BindProperty(View<TextView>(Resource.Id.symbol_overview_ask), v => v.Text, vm => vm.SymbolOverviewMainCardViewModel.SymbolTradeHeaderViewModel.QuotesViewModel.Ask, ask => QuoteText(MobileStrings.Buy, ask));
    }
}

/// <summary>
/// The main tab with the quick trade card (quick trade on): its quotes and the card's one-tap sell and buy buttons head the tab.
/// </summary>
public class SymbolOverviewQuickTradeMainTabView : SymbolOverviewMainTabViewBase<SymbolOverviewQuickTradeMainTabViewModel>
{
    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<SymbolOverviewQuickTradeMainTabViewModel>, SymbolOverviewQuickTradeMainTabViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);
        // This visibility is set directly because the regular tab never touches this view. The
        // quick trade view then gets TradeViewModel as its data context. The quote bindings match
        // SymbolOverviewMainTabView's.
        View<SymbolQuickTradeView>(Resource.Id.symbol_overview_quick_trade).Visibility = ViewStates.Visible;
        bindingSet.BindDataContext(View<SymbolQuickTradeView>(Resource.Id.symbol_overview_quick_trade), vm => vm.SymbolOverviewMainCardViewModel.TradeViewModel);
        bindingSet.BindProperty(View<TextView>(Resource.Id.symbol_overview_bid), v => v.Text, vm => vm.SymbolOverviewMainCardViewModel.SymbolTradeHeaderViewModel.QuotesViewModel.Bid, bid => QuoteText(MobileStrings.Sell, bid))
            .BindProperty(View<TextView>(Resource.Id.symbol_overview_ask), v => v.Text, vm => vm.SymbolOverviewMainCardViewModel.SymbolTradeHeaderViewModel.QuotesViewModel.Ask, ask => QuoteText(MobileStrings.Buy, ask));
    }
}

/// <summary>
/// A row of two texts (a name and its value), the plain row of the overview's lists.
/// </summary>
public abstract class TextRowViewHolder<TViewModel> : BaseRecyclerViewHolder<TViewModel> where TViewModel : class
{
    /// <summary>
    /// The class is abstract and only provides the two text views; each subclass chooses which view
    /// model members fill them.
    /// </summary>
    protected TextRowViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
    {
    }

    /// <summary>
    /// Like the base's View&lt;T&gt;, the ! does not check anything. Both ids must exist in every
    /// row layout that uses this holder.
    /// </summary>
    protected TextView NameTextView => FindViewById<TextView>(Resource.Id.text_row_name)!;

    protected TextView ValueTextView => FindViewById<TextView>(Resource.Id.text_row_value)!;
}

/// <summary>
/// Each property row of the details card shows its Header as the name and its Value as the value.
/// </summary>
public class SymbolPropertyViewHolder(View itemView, IAndroidBindingContext context) : TextRowViewHolder<ISymbolPropertyViewModel>(itemView, context)
{
    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<ISymbolPropertyViewModel>, ISymbolPropertyViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);
        bindingSet.BindText(NameTextView, vm => vm.Header).BindText(ValueTextView, vm => vm.Value);
    }
}

/// <summary>
/// A trading session: the day and time it opens, the day and time it closes.
/// </summary>
public class TradingSessionViewHolder(View itemView, IAndroidBindingContext context) : BaseRecyclerViewHolder<ISymbolTradingIntervalViewModel>(itemView, context)
{
    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<ISymbolTradingIntervalViewModel>, ISymbolTradingIntervalViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);
        // The day names pass through GetAbbreviatedDayName, so StartDay and EndDay are days of the
        // week. For example, Monday becomes "Mon" in an English culture. The method group captures
        // CurrentCulture.DateTimeFormat when the bindings are created, so a later culture change
        // does not reach this row's bindings. The times are bound as they come.
        bindingSet.BindProperty(FindViewById<TextView>(Resource.Id.row_text1)!, v => v.Text, vm => vm.StartDay, CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName)
            .BindText(FindViewById<TextView>(Resource.Id.row_text2)!, vm => vm.StartTime)
            .BindProperty(FindViewById<TextView>(Resource.Id.row_text3)!, v => v.Text, vm => vm.EndDay, CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName)
            .BindText(FindViewById<TextView>(Resource.Id.row_text4)!, vm => vm.EndTime);
    }
}

/// <summary>
/// Each statistic row shows its Name beside its All value; no other column of the item is bound.
/// </summary>
public class TradeStatisticViewHolder(View itemView, IAndroidBindingContext context) : TextRowViewHolder<IServerTradeStatisticItemViewModel>(itemView, context)
{
    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IServerTradeStatisticItemViewModel>, IServerTradeStatisticItemViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);
        bindingSet.BindText(NameTextView, vm => vm.Name).BindText(ValueTextView, vm => vm.All);
    }
}

/// <summary>
/// One level of the book: the bid's volume and price, then the ask's price and volume.
/// </summary>
public class MarketDepthRowViewHolder(View itemView, IAndroidBindingContext context) : BaseRecyclerViewHolder<IMarketDepthItemViewModel>(itemView, context)
{
    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IMarketDepthItemViewModel>, IMarketDepthItemViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);
        // Volumes use "0.##" with the current culture, showing at most two decimals with trailing
        // zeros dropped. For example, 12.3456 shows "12.35", 5 shows "5", and 0.5 shows "0.5". A
        // null price object sets the text to null through the ?. operator.
        bindingSet.BindProperty(FindViewById<TextView>(Resource.Id.row_text1)!, v => v.Text, vm => vm.BidViewModel.Volume, volume => volume.ToString("0.##"))
            .BindProperty(FindViewById<TextView>(Resource.Id.row_text2)!, v => v.Text, vm => vm.BidViewModel.Price, price => price?.GetFormattedPrice())
            .BindProperty(FindViewById<TextView>(Resource.Id.row_text3)!, v => v.Text, vm => vm.AskViewModel.Price, price => price?.GetFormattedPrice())
            .BindProperty(FindViewById<TextView>(Resource.Id.row_text4)!, v => v.Text, vm => vm.AskViewModel.Volume, volume => volume.ToString("0.##"));
    }
}
