/*
 * Binds the strategy overview tab's views to its view model after the base bindings have run. The
 * top figures come from the main details card through StrategyProviderMainDetailsBindings. One-way
 * bindings turn the followers card's counts into prefixed text and its chart into a single line of
 * monthly averages. The start-copying button takes its caption, its clicks and its enabled state
 * from one command view model.
 */
using System.Linq;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.StrategyProviders
{
    /// <summary>
    /// The overview tab: the strategy's main figures, its followers card (the copiers now and all time, the live investor
    /// funds, the monthly average followers of its chart) and the start-copying button.
    /// </summary>
    public class StrategyProviderOverviewTabView : TabFragment<IStrategyProviderOverviewTabViewModel>
    {
        protected override int LayoutId => Resource.Layout.strategy_provider_overview_tab_view;

        /// <summary>
        /// This property looks the button up again on each access. It is read twice below: once for
        /// the caption and once for the command.
        /// </summary>
        private Button StartCopyingButton => FindViewById<Button>(Resource.Id.strategyStartCopyingButton);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IStrategyProviderOverviewTabViewModel>, IStrategyProviderOverviewTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            StrategyProviderMainDetailsBindings.Bind(bindingSet, view, vm => vm.DetailsCard.MainDetailsViewModel);
            // The count follows the localized copiers label and a space, and it is formatted with
            // the current culture.
            bindingSet.BindOneWay(FindViewById<TextView>(Resource.Id.strategyFollowersCountTextView), (v, count) => v.Text = $"{LocalizedStrings.MobileStrings.Copiers} {count}",
                    vm => vm.FollowersCard.ActiveFollowersCount)
                .BindOneWay(FindViewById<TextView>(Resource.Id.strategyAllTimeFollowersTextView), (v, count) => v.Text = $"{LocalizedStrings.MobileStrings.AllTimeCopied} {count}",
                    vm => vm.FollowersCard.AllTimeFollowersCount)
                .BindText(FindViewById<TextView>(Resource.Id.strategyFollowersFundsTextView), vm => vm.FollowersCard.LiveFollowingFundsInUsdFormatted)
                .BindOneWay(FindViewById<TextView>(Resource.Id.strategyFollowersChartTextView), (v, chart) => v.Text = chart == null ? string.Empty
                    : string.Join(", ", chart.Months.Select(m => $"{m.MonthInUtc:MMM yyyy}: {m.FollowersAverageCount}")), vm => vm.FollowersCard.FollowersChartViewModel)
                .BindText(StartCopyingButton, vm => vm.StartCopying.Caption)
                .BindClickAndEnability(StartCopyingButton, vm => vm.StartCopying.Command);
        }
    }
}
