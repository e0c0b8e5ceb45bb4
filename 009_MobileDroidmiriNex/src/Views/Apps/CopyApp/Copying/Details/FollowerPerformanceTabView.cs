using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Apps.CopyApp.StrategyProviders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying.Details
{
    /// <summary>
    /// The performance tab: the follower's status, equity, all-time ROI, equity stop loss, login, leverage and currency,
    /// the copied strategy's main figures and a button to its page.
    /// </summary>
    public class FollowerPerformanceTabView : TabFragment<IFollowerPerformanceTabViewModel>
    {
        protected override int LayoutId => Resource.Layout.follower_performance_tab_view;

        private TextView Text(int id) => FindViewById<TextView>(id);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IFollowerPerformanceTabViewModel>, IFollowerPerformanceTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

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
                .BindClickAndEnability(strategyButton, vm => vm.NavigateToRelatedStrategyProviderCommand);
            StrategyProviderMainDetailsBindings.Bind(bindingSet, view, vm => vm.StrategyProviderDetailsCardViewModel.MainDetailsViewModel);
        }
    }
}
