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
    /// Remove funds from a follower: its equity, what can be removed, the fees, the amount (checked as typed) and the remove button.
    /// </summary>
    public class RemoveFundsView : BaseFullScreenFragment<IRemoveFundsViewModel>
    {
        protected override int LayoutId => Resource.Layout.copy_amount_page;

        private TextView FirstInfoTextView => FindViewById<TextView>(Resource.Id.copyPageFirstInfoTextView);
        private TextView SecondInfoTextView => FindViewById<TextView>(Resource.Id.copyPageSecondInfoTextView);
        private TextView ThirdInfoTextView => FindViewById<TextView>(Resource.Id.copyPageThirdInfoTextView);
        private TextInputLayout AmountTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.copyPageAmountTextInputLayout);
        private Button ApplyButton => FindViewById<Button>(Resource.Id.copyPageButton);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IRemoveFundsViewModel>, IRemoveFundsViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindText(FirstInfoTextView, vm => vm.FormattedEquityViewModel.Value)
                .BindText(SecondInfoTextView, vm => vm.AvailableToRemoveString)
                .BindText(ThirdInfoTextView, vm => vm, vm => $"{vm.PerformanceFeeString} {vm.ManagementFeeString}")
                .BindTextWithValidation(AmountTextInputLayout, vm => vm.Amount, AmountToStringConverter.Instance, bindMode: BindingMode.TwoWay)
                .BindClickAndEnability(ApplyButton, vm => vm.RemoveFundsCommand);
            ApplyButton.Text = LocalizedStrings.MobileStrings.RemoveFunds;
        }
    }
}
