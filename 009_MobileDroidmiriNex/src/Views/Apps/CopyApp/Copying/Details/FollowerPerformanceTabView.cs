/*
 * Binds the follower performance tab to IFollowerPerformanceTabViewModel through four cards:
 * general, ROI and equity chart, trade statistics, and strategy provider details. OnLayoutCreated
 * gives the two inner lists their view holders, and CreateBindings then binds their items along
 * with the cards' fields. RoiSummary and EquitySummary turn the point lists into one line of text
 * each, and RoiCardViewModel.Mode decides which line is visible.
 * StrategyProviderMainDetailsBindings binds the strategy provider figures using the same binding
 * set.
 */
using System.Collections.Generic;
using System.Globalization;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Domain.Copy.Equity;
using Mobile.Domain.Copy.Roi;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Apps.CopyApp.StrategyProviders;
using Mobile.Droid.miriNex.Views.Apps.TradeApp.SymbolOverview;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.TradeStatisticsCard;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying.Details
{
    /// <summary>
    /// The performance tab: the follower's status, equity, all-time ROI, equity stop loss, login, leverage and currency;
    /// its ROI or (after "Equity") equity chart as a text summary of the points, with the periods to choose; its trade
    /// statistics with the button that picks their period; the copied strategy's main figures and a button to its page.
    /// </summary>
    public class FollowerPerformanceTabView : TabFragment<IFollowerPerformanceTabViewModel>
    {
        protected override int LayoutId => Resource.Layout.follower_performance_tab_view;

        /// <summary>
        /// Short helper for the many text views below. Like the other lookups, it searches again on
        /// every call.
        /// </summary>
        private TextView Text(int id) => FindViewById<TextView>(id);

        private DecoratedRecyclerView RoiPeriodsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.followerRoiPeriodsRecyclerView);

        private DecoratedRecyclerView TradeStatisticsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.followerTradeStatisticsRecyclerView);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // Holders are set here, before CreateBindings binds the items sources, so rows are
            // created with these holder types.
            RoiPeriodsRecyclerView.SetViewHolderCreator((itemView, context) => new RoiPeriodViewHolder(itemView, context));
            TradeStatisticsRecyclerView.SetViewHolderCreator((itemView, context) => new TradeStatisticViewHolder(itemView, context));
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IFollowerPerformanceTabViewModel>, IFollowerPerformanceTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Kept in a local because it gets both fixed text and a bound command.
            var strategyButton = FindViewById<Button>(Resource.Id.followerStrategyButton);
            strategyButton.Text = MobileStrings.Strategy;
            bindingSet.BindText(Text(Resource.Id.followerStatusDescriptionTextView), vm => vm.GeneralCardViewModel.FollowerStatusDescription)
                .BindText(Text(Resource.Id.followerEquityValueTextView), vm => vm.GeneralCardViewModel.Equity)
                .BindProperty(Text(Resource.Id.followerAllTimeRoiTextView), v => v.Text, vm => vm.GeneralCardViewModel.AllTimeRoi,
                    roi => roi is { } value ? $"ROI {value:0.##}%" : string.Empty)
                .BindProperty(Text(Resource.Id.followerEquityStopLossTextView), v => v.Text, vm => vm.GeneralCardViewModel.EquityStopLoss,
                    stopLoss => string.IsNullOrEmpty(stopLoss) ? MobileStrings.EquityStopLossNotSet : $"{MobileStrings.EquityStopLoss} {stopLoss}")
                .BindProperty(Text(Resource.Id.followerTraderLoginTextView), v => v.Text, vm => vm.GeneralCardViewModel.TraderLogin, login => login.ToString())
                .BindProperty(Text(Resource.Id.followerLeverageTextView), v => v.Text, vm => vm.GeneralCardViewModel.Leverage,
                    leverage => leverage is { } value ? $"{MobileStrings.Leverage} 1:{value:0}" : string.Empty)
                .BindProperty(Text(Resource.Id.followerCurrencyTextView), v => v.Text, vm => vm.GeneralCardViewModel.FollowerDepositCurrency,
                    currency => $"{MobileStrings.Currency} {currency}")
                .BindClickAndEnability(strategyButton, vm => vm.NavigateToRelatedStrategyProviderCommand)
                .BindClickAndEnability(FindViewById<Button>(Resource.Id.followerRoiModeButton), vm => vm.RoiCardViewModel.SelectRoiCommand)
                .BindClickAndEnability(FindViewById<Button>(Resource.Id.followerEquityModeButton), vm => vm.RoiCardViewModel.SelectEquityCommand)
                .BindText(Text(Resource.Id.followerRoiChartTextView), vm => vm.RoiCardViewModel.RoiChartViewModel.Rois, RoiSummary)
                .BindVisibility(Text(Resource.Id.followerRoiChartTextView), vm => vm.RoiCardViewModel.Mode, mode => mode == RoiCardMode.Roi)
                .BindText(Text(Resource.Id.followerEquityChartTextView), vm => vm.RoiCardViewModel.EquityChartWithAxesViewModel.Equities, EquitySummary)
                .BindVisibility(Text(Resource.Id.followerEquityChartTextView), vm => vm.RoiCardViewModel.Mode, mode => mode == RoiCardMode.Equity)
                .BindItemsSource(RoiPeriodsRecyclerView, vm => vm.RoiCardViewModel.StatisticPeriodsList)
                .BindText(FindViewById<Button>(Resource.Id.followerStatisticPeriodButton), vm => vm.TradeStatisticCardViewModel.StatisticPeriod,
                    period => $"{MobileStrings.Period} {FollowerTradeStatisticCardViewModel.ToDisplayName(period)}")
                .BindClickAndEnability(FindViewById<Button>(Resource.Id.followerStatisticPeriodButton), vm => vm.TradeStatisticCardViewModel.ChangeStatisticPeriodCommand)
                .BindItemsSource(TradeStatisticsRecyclerView, vm => vm.TradeStatisticCardViewModel.TradeStatisticViewModel.Items);
            // Reuses this binding set and the root view, and points the shared bindings at the
            // details card's MainDetailsViewModel.
            StrategyProviderMainDetailsBindings.Bind(bindingSet, view, vm => vm.StrategyProviderDetailsCardViewModel.MainDetailsViewModel);
        }

        /// <summary>
        /// Null or an empty list gives the fixed no-points text. Otherwise the line gives the
        /// count, then the time and percent of the first and last points in list order.
        /// InvariantCulture keeps times and decimals in the same form on every device. For example,
        /// three points going from 1.5 to 4.25 read as 3 points, the first time with 1.5%, then the
        /// last time with 4.25%.
        /// </summary>
        private static string RoiSummary(IReadOnlyList<Roi> rois) => rois is not { Count: > 0 }
            ? "ROI: no points"
            : string.Format(CultureInfo.InvariantCulture, "ROI: {0} points, {1:yyyy-MM-dd HH:mm:ss} {2:0.##}% to {3:yyyy-MM-dd HH:mm:ss} {4:0.##}%",
                rois.Count, rois[0].DateTime, rois[0].RoiValueInPercent, rois[^1].DateTime, rois[^1].RoiValueInPercent);

        /// <summary>
        /// Same shape as RoiSummary, but equity and balance always print with exactly two decimals,
        /// so an equity of 1000 shows as 1000.00.
        /// </summary>
        private static string EquitySummary(IReadOnlyList<Equity> equities) => equities is not { Count: > 0 }
            ? "Equity: no points"
            : string.Format(CultureInfo.InvariantCulture, "Equity: {0} points, {1:yyyy-MM-dd HH:mm:ss} {2:0.00} (balance {3:0.00}) to {4:yyyy-MM-dd HH:mm:ss} {5:0.00} (balance {6:0.00})",
                equities.Count, equities[0].DateTime, equities[0].EquityValue, equities[0].Balance,
                equities[^1].DateTime, equities[^1].EquityValue, equities[^1].Balance);

        /// <summary>
        /// A ROI period: its title, marked while selected; a tap selects it.
        /// </summary>
        private sealed class RoiPeriodViewHolder(View itemView, IAndroidBindingContext context) : BaseRecyclerViewHolder<IRoiPeriodViewModel>(itemView, context)
        {
            protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IRoiPeriodViewModel>, IRoiPeriodViewModel> bindingSet)
            {
                base.CreateBindings(view, bindingSet);

                bindingSet.BindText(FindViewById<TextView>(Resource.Id.roiPeriodTitleTextView), vm => vm.Title)
                    .BindVisibility(FindViewById<View>(Resource.Id.roiPeriodSelectedImageView), vm => vm.IsSelected)
                    .BindClick(view, vm => vm.SelectCommand);
            }
        }
    }
}
