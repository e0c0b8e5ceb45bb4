/*
 * Edits a follower's equity stop loss on the shared copy_amount_page layout. The three info lines
 * show the minimum level, the maximum level and the currency. The amount field is bound two way
 * with validation to EquityLevel. The button takes its text from the view model's Title, runs
 * ApplyCommand and follows that command's enabled state.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.CopyApp.Copying.SetEquityStopLoss;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying
{
    /// <summary>
    /// Set a follower's equity stop loss: the allowed range, the level (checked as typed) and the apply button.
    /// </summary>
    public class SetEquityStopLossView : BaseFullScreenFragment<ISetEquityStopLossViewModel>
    {
        protected override int LayoutId => Resource.Layout.copy_amount_page;

        private TextView FirstInfoTextView => FindViewById<TextView>(Resource.Id.copyPageFirstInfoTextView);
        private TextView SecondInfoTextView => FindViewById<TextView>(Resource.Id.copyPageSecondInfoTextView);
        private TextView ThirdInfoTextView => FindViewById<TextView>(Resource.Id.copyPageThirdInfoTextView);
        private TextInputLayout AmountTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.copyPageAmountTextInputLayout);
        private Button ApplyButton => FindViewById<Button>(Resource.Id.copyPageButton);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ISetEquityStopLossViewModel>, ISetEquityStopLossViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The null-conditional ToString sets null text when a limit is null instead of
            // throwing. A limit of 500 shows as "500", with no label or currency added.
            bindingSet.BindText(FirstInfoTextView, vm => vm.MinEquityStopLoss, level => level?.ToString())
                .BindText(SecondInfoTextView, vm => vm.MaxEquityStopLoss, level => level?.ToString())
                .BindText(ThirdInfoTextView, vm => vm.CurrencyNameViewModel.Value)
                .BindTextWithValidation(AmountTextInputLayout, vm => vm.EquityLevel, AmountToStringConverter.Instance, bindMode: BindingMode.TwoWay)
                .BindText(ApplyButton, vm => vm.Title)
                .BindClickAndEnability(ApplyButton, vm => vm.ApplyCommand);
        }
    }
}
