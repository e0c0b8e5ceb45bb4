/*
 * Confirms stopping a copy on the shared copy_amount_page layout, where there is no amount to
 * enter. CreateBindings hides the amount field and sets the fixed stop-loss warning text. It then
 * binds the strategy name, the equity and the two fees, and each of these opens its tooltip when
 * tapped. The warning's visibility follows the view model and its tap explains it. The button
 * takes its text from Title, runs StopCopyingCommand and follows its enabled state.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.CopyApp.Copying.StopCopying;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying
{
    /// <summary>
    /// Stop copying: the strategy's name, the equity that goes back and the fees (a tap tells what each is), the warning that
    /// stopping removes the equity stop loss (while one is set; a tap tells why), and the stop button.
    /// </summary>
    public class StopCopyingView : BaseFullScreenFragment<IStopCopyingViewModel>
    {
        protected override int LayoutId => Resource.Layout.copy_amount_page;

        private TextView TitleTextView => FindViewById<TextView>(Resource.Id.copyPageTitleTextView);
        private TextView FirstInfoTextView => FindViewById<TextView>(Resource.Id.copyPageFirstInfoTextView);
        private TextView SecondInfoTextView => FindViewById<TextView>(Resource.Id.copyPageSecondInfoTextView);
        private TextView ThirdInfoTextView => FindViewById<TextView>(Resource.Id.copyPageThirdInfoTextView);
        private TextView StopLossWarningTextView => FindViewById<TextView>(Resource.Id.copyPageStopLossWarningTextView);
        private TextInputLayout AmountTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.copyPageAmountTextInputLayout);
        private Button ApplyButton => FindViewById<Button>(Resource.Id.copyPageButton);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IStopCopyingViewModel>, IStopCopyingViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Stopping takes no amount, so the shared amount field is set to Gone rather than
            // Invisible and leaves no empty space in the layout.
            AmountTextInputLayout.Visibility = ViewStates.Gone;
            StopLossWarningTextView.Text = LocalizedStrings.MobileStrings.WhenYouStopFollowingAStrategyYourEquityStopLossWillBeRemoved;
            // Equity is shown as the view model formats it, with no label added, while each fee
            // gets its localized label in front: a ManagementFeeString of "2%" shows as the
            // ManagementFee label, a space and "2%".
            bindingSet.BindText(TitleTextView, vm => vm.StrategyProviderTitleViewModel.Name)
                .BindText(FirstInfoTextView, vm => vm.EquityString)
                .BindClick(FirstInfoTextView, vm => vm.OpenEquityTooltipCommand)
                .BindText(SecondInfoTextView, vm => vm.PerformanceFeeString, fee => $"{LocalizedStrings.MobileStrings.PerformanceFee} {fee}")
                .BindClick(SecondInfoTextView, vm => vm.OpenPerformanceFeeTooltipCommand)
                .BindText(ThirdInfoTextView, vm => vm.ManagementFeeString, fee => $"{LocalizedStrings.MobileStrings.ManagementFee} {fee}")
                .BindClick(ThirdInfoTextView, vm => vm.OpenManagementFeeTooltipCommand)
                .BindVisibility(StopLossWarningTextView, vm => vm.IsWarningMessageDeactivateStopLossVisible)
                .BindClick(StopLossWarningTextView, vm => vm.OpenWarningAboutDeactivateEquityStopLossTooltipCommand)
                .BindText(ApplyButton, vm => vm.Title)
                .BindClickAndEnability(ApplyButton, vm => vm.StopCopyingCommand);
        }
    }
}
