using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying
{
    /// <summary>
    /// Start copying a strategy: the account the funds come from, its available funds, the amount (checked as typed),
    /// the strategy's fees, why copying cannot start, and the start button.
    /// </summary>
    public class StartCopyingView : BaseFullScreenFragment<StartCopyingViewModel>
    {
        protected override int LayoutId => Resource.Layout.start_copying_view;

        private TextView AccountTextView => FindViewById<TextView>(Resource.Id.copyAccountTextView);
        private TextView AvailableFundsTextView => FindViewById<TextView>(Resource.Id.copyAvailableFundsTextView);
        private TextInputLayout AmountTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.copyAmountTextInputLayout);
        private TextView FeesTextView => FindViewById<TextView>(Resource.Id.copyFeesTextView);
        private TextView ErrorTextView => FindViewById<TextView>(Resource.Id.copyErrorTextView);
        private Button StartButton => FindViewById<Button>(Resource.Id.copyStartButton);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<StartCopyingViewModel>, StartCopyingViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindText(AccountTextView, vm => vm.AccountSelectorViewModel.SelectedAccount.Title)
                .BindText(AvailableFundsTextView, vm => vm.AvailableFundsFormatted)
                .BindTextWithValidation(AmountTextInputLayout, vm => vm.Amount, AmountToStringConverter.Instance, bindMode: BindingMode.TwoWay)
                .BindText(FeesTextView, vm => vm.FeesViewModel, fees => fees == null ? null
                    : $"{fees.MinInvestmentString} {fees.PerformanceFeeString} {fees.ManagementFeeString} {fees.CommissionRateString}")
                .BindText(ErrorTextView, vm => vm.ErrorsViewModel.ErrorText)
                .BindText(StartButton, vm => vm.StickyButtonTitle)
                .BindClickAndEnability(StartButton, vm => vm.StartCopyingCommand);
        }
    }
}
