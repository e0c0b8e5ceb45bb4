/*
 * Inflates its layout and binds it to a balance line view model that has one page model per page
 * and a State naming the page to show. Every page's group of text views stays bound all the time.
 * BindPage toggles each group's visibility so that only the group matching State is visible.
 * Separately, the selected index and the tab count are bound one way into two properties whose
 * setters both refresh the page indicator text. The whole view is bound to the command that
 * switches to the next page.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Controls.BalanceLine;

namespace Mobile.Droid.miriNex.Views.Main.BalanceLine;

/// <summary>
/// The line under the action bar that pages through the account's balance, free margin, sessions
/// and bonuses: it shows the selected page's values and which page it is, and a tap switches to the next page.
/// </summary>
[Register("ctrader.BalanceLineView")]
public class BalanceLineView : BindableView<BalanceLineView, IBalanceLineViewModel>
{
    /// <summary>
    /// Both values are kept here because the indicator text needs the pair, while the bindings
    /// deliver them one at a time.
    /// </summary>
    private int _selectedTabIndex;
    private int _tabsCount;

    public BalanceLineView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override int LayoutId => Resource.Layout.balance_line_view;

    protected override InflatePriority InflatePriority => InflatePriority.Now;

    private TextView PageText => FindViewById<TextView>(Resource.Id.balanceLinePageText);

    private TextView Text(int id) => FindViewById<TextView>(id);

    public int SelectedTabIndex
    {
        get => _selectedTabIndex;
        set
        {
            _selectedTabIndex = value;
            // Every set rebuilds the text, even when the value is unchanged.
            UpdatePageText();
        }
    }

    public int TabsCount
    {
        get => _tabsCount;
        set
        {
            _tabsCount = value;
            UpdatePageText();
        }
    }

    protected override void CreateBindings(BindingDescriptionSet<BalanceLineView, IBalanceLineViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
        // One-way: the view reads the index and count from the view model and never writes them
        // back.
        bindingSet.Bind(this).For(v => v.SelectedTabIndex).To(vm => vm.SelectedTabIndex).OneWay();
        bindingSet.Bind(this).For(v => v.TabsCount).To(vm => vm.TabsCount).OneWay();
        // The target is the view itself, so a tap anywhere on the line goes to the command.
        bindingSet.Bind(this).ForTargetBindingFactory(v => new ClickAndEnabilityBinding(v)).To(vm => vm.SwitchToNextPageCommand);

        // One group of values a page; only the selected page's group shows.
        BindPage(bindingSet, Resource.Id.balanceLineBalancePage, BalanceLineState.BalancePage);
        BindPage(bindingSet, Resource.Id.balanceLineBalanceInUsdPage, BalanceLineState.BalanceInUsdPage);
        BindPage(bindingSet, Resource.Id.balanceLineFreeMarginPage, BalanceLineState.FreeMarginPage);
        BindPage(bindingSet, Resource.Id.balanceLineBonusesPage, BalanceLineState.BonusesPage);
        BindPage(bindingSet, Resource.Id.balanceLineTradingSessionsPage, BalanceLineState.TradingSessionsPage);
        // All five pages' texts are bound whichever page shows, so switching pages needs no
        // rebinding.
        bindingSet.BindText(Text(Resource.Id.balanceLineBalance), vm => vm.BalancePageViewModel.Balance)
            .BindText(Text(Resource.Id.balanceLineEquity), vm => vm.BalancePageViewModel.Equity)
            .BindText(Text(Resource.Id.balanceLineNetProfit), vm => vm.BalancePageViewModel.NetProfit)
            .BindText(Text(Resource.Id.balanceLineBalanceInUsd), vm => vm.BalanceInUsdPageViewModel.Balance)
            .BindText(Text(Resource.Id.balanceLineEquityInUsd), vm => vm.BalanceInUsdPageViewModel.Equity)
            .BindText(Text(Resource.Id.balanceLineFreeMargin), vm => vm.FreeMarginPageViewModel.FreeMargin)
            .BindText(Text(Resource.Id.balanceLineMarginUsed), vm => vm.FreeMarginPageViewModel.MarginUsed)
            .BindText(Text(Resource.Id.balanceLineMarginLevel), vm => vm.FreeMarginPageViewModel.MarginLevel)
            .BindText(Text(Resource.Id.balanceLineTotalBonus), vm => vm.BonusesPageViewModel.TotalBonus)
            .BindText(Text(Resource.Id.balanceLineTradingSessionsPrefix), vm => vm.TradingSessionsPageViewModel.TradingSessionsPrefix)
            .BindText(Text(Resource.Id.balanceLineTradingSessions), vm => vm.TradingSessionsPageViewModel.TradingSessions)
            .BindText(Text(Resource.Id.balanceLineTime), vm => vm.TradingSessionsPageViewModel.Time);
    }

    private void BindPage(BindingDescriptionSet<BalanceLineView, IBalanceLineViewModel> bindingSet, int pageId, BalanceLineState page)
    {
        // Each call captures its own page value in the lambda, so one State change updates all
        // five groups. For example, State = FreeMarginPage makes that group Visible and the other
        // four Gone.
        bindingSet.BindOneWay(FindViewById<View>(pageId), (v, state) => v.Visibility = state == page ? ViewStates.Visible : ViewStates.Gone, vm => vm.State);
    }

    private void UpdatePageText()
    {
        // Skips the update when the indicator view is not found.
        if (PageText is { } pageText)
        {
            // Shows a one-based position: index 2 with 5 tabs gives 3/5. With no tabs, the text is
            // empty.
            pageText.Text = _tabsCount > 0 ? $"{_selectedTabIndex + 1}/{_tabsCount}" : string.Empty;
        }
    }
}
