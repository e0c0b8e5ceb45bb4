using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying
{
    /// <summary>
    /// Restart a stopped copy: the follower's equity, the funds available in the account they come from, the amount to add
    /// (checked as typed) and the restart button.
    /// </summary>
    public class RestartCopyingView : BaseFullScreenFragment<IRestartCopyingViewModel>
    {
        protected override int LayoutId => Resource.Layout.copy_amount_page;

        private TextView FirstInfoTextView => FindViewById<TextView>(Resource.Id.copyPageFirstInfoTextView);
        private TextView SecondInfoTextView => FindViewById<TextView>(Resource.Id.copyPageSecondInfoTextView);
        private TextView ThirdInfoTextView => FindViewById<TextView>(Resource.Id.copyPageThirdInfoTextView);
        private TextInputLayout AmountTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.copyPageAmountTextInputLayout);
        private Button ApplyButton => FindViewById<Button>(Resource.Id.copyPageButton);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IRestartCopyingViewModel>, IRestartCopyingViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindText(FirstInfoTextView, vm => vm.FormattedEquityViewModel.Value)
                .BindText(SecondInfoTextView, vm => vm.AvailableFundsString)
                .BindText(ThirdInfoTextView, vm => vm.CurrencyNameViewModel.Value)
                .BindTextWithValidation(AmountTextInputLayout, vm => vm.Amount, AmountToStringConverter.Instance, bindMode: BindingMode.TwoWay)
                .BindClickAndEnability(ApplyButton, vm => vm.RestartCopyingCommand);
            ApplyButton.Text = LocalizedStrings.MobileStrings.RestartCopying;
        }
    }
}
