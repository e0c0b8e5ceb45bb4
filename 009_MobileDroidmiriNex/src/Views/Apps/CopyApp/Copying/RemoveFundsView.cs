/*
 * Lets the user take funds out of a copy, on the copy_amount_page layout that the restart, stop
 * and stop-loss pages also use. CreateBindings binds the strategy name, equity, removable amount
 * and fees as text, and binds the visibility of the two warnings. It binds the fee and warning
 * taps to their tooltip commands and the amount field two way with validation. The remove button
 * runs RemoveFundsCommand and follows its enabled state. After the bindings it fills in fixed
 * localized texts and shows the views this page uses.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.CopyApp.Copying.RemoveFunds;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying
{
    /// <summary>
    /// Remove funds from a follower: the strategy's name, the warning that nothing can be removed (while the minimum investment
    /// held back exceeds the funds), its equity, what can be removed, the fees (a tap tells what each is), the warning that the
    /// amount removes the equity stop loss (a tap tells why), the amount (checked as typed) with its info, and the remove button.
    /// </summary>
    public class RemoveFundsView : BaseFullScreenFragment<IRemoveFundsViewModel>
    {
        protected override int LayoutId => Resource.Layout.copy_amount_page;

        /// <summary>
        /// Each lookup property calls FindViewById on every access, so none of them can be used
        /// before the layout is inflated.
        /// </summary>
        private TextView TitleTextView => FindViewById<TextView>(Resource.Id.copyPageTitleTextView);
        private TextView WarningTextView => FindViewById<TextView>(Resource.Id.copyPageWarningTextView);
        private TextView FirstInfoTextView => FindViewById<TextView>(Resource.Id.copyPageFirstInfoTextView);
        private TextView SecondInfoTextView => FindViewById<TextView>(Resource.Id.copyPageSecondInfoTextView);
        private TextView ThirdInfoTextView => FindViewById<TextView>(Resource.Id.copyPageThirdInfoTextView);
        private TextView FourthInfoTextView => FindViewById<TextView>(Resource.Id.copyPageFourthInfoTextView);
        private TextView StopLossWarningTextView => FindViewById<TextView>(Resource.Id.copyPageStopLossWarningTextView);
        private TextInputLayout AmountTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.copyPageAmountTextInputLayout);
        private Button InfoButton => FindViewById<Button>(Resource.Id.copyPageInfoButton);
        private Button ApplyButton => FindViewById<Button>(Resource.Id.copyPageButton);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IRemoveFundsViewModel>, IRemoveFundsViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The fee converters put the localized label in front: a PerformanceFeeString of "20%"
            // shows as the PerformanceFee label, a space and "20%". The stop-loss warning's
            // visibility compares the value with true rather than passing it through, so a null
            // value keeps the warning hidden. The amount converter carries the typed text to
            // vm.Amount and back.
            bindingSet.BindText(TitleTextView, vm => vm.StrategyProviderTitleViewModel.Name)
                .BindVisibility(WarningTextView, vm => vm.IsWarningMessageVisible)
                .BindText(FirstInfoTextView, vm => vm.FormattedEquityViewModel.Value)
                .BindText(SecondInfoTextView, vm => vm.AvailableToRemoveString)
                .BindText(ThirdInfoTextView, vm => vm.PerformanceFeeString, fee => $"{LocalizedStrings.MobileStrings.PerformanceFee} {fee}")
                .BindClick(ThirdInfoTextView, vm => vm.OpenPerformanceFeeTooltipCommand)
                .BindText(FourthInfoTextView, vm => vm.ManagementFeeString, fee => $"{LocalizedStrings.MobileStrings.ManagementFee} {fee}")
                .BindClick(FourthInfoTextView, vm => vm.OpenManagementFeeTooltipCommand)
                .BindVisibility(StopLossWarningTextView, vm => vm.IsWarningMessageAboutDeactivatedOfStopLossVisible.Value, required => required == true)
                .BindClick(StopLossWarningTextView, vm => vm.OpenWarningAboutDeactivateEquityStopLossTooltipCommand)
                .BindClick(InfoButton, vm => vm.RemoveFundsInfoTooltipCommand)
                .BindTextWithValidation(AmountTextInputLayout, vm => vm.Amount, AmountToStringConverter.Instance, bindMode: BindingMode.TwoWay)
                .BindClickAndEnability(ApplyButton, vm => vm.RemoveFundsCommand);
            // These texts never change, so they are set once from the localized strings instead of
            // being bound.
            WarningTextView.Text = $"{LocalizedStrings.MobileStrings.Warning}: {LocalizedStrings.MobileStrings.Copy_MinimumInvestment}";
            StopLossWarningTextView.Text = LocalizedStrings.MobileStrings.AfterWithdrawalOfFundsYourEquityWillBeBelowEquityStopLossLevelThereforeEquityStopLossWillBeRemoved;
            // The other pages on this shared layout leave the fourth info line and the info button
            // unused, so this page makes them visible itself.
            FourthInfoTextView.Visibility = ViewStates.Visible;
            InfoButton.Visibility = ViewStates.Visible;
            InfoButton.Text = LocalizedStrings.MobileStrings.Info;
            ApplyButton.Text = LocalizedStrings.MobileStrings.RemoveFunds;
        }
    }
}
