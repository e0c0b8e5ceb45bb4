/*
 * Binds the add-funds page of the copy_amount_page layout to IAddFundsViewModel, using its first,
 * second and third info slots for equity, available funds and currency. Data flows one way into
 * the title, warning and info lines and both ways through the amount field. Commands flow out of
 * the info and apply buttons. Button texts and the info button's visibility are set once in code
 * after the bindings.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying
{
    /// <summary>
    /// Add funds to a follower: the strategy's name, the warning that its copying failed to start (while it has), the follower's
    /// equity, the funds available in the account they come from, the amount (checked as typed) with its info, and the add button.
    /// </summary>
    public class AddFundsView : BaseFullScreenFragment<IAddFundsViewModel>
    {
        protected override int LayoutId => Resource.Layout.copy_amount_page;

        private TextView TitleTextView => FindViewById<TextView>(Resource.Id.copyPageTitleTextView);
        private TextView WarningTextView => FindViewById<TextView>(Resource.Id.copyPageWarningTextView);
        private TextView FirstInfoTextView => FindViewById<TextView>(Resource.Id.copyPageFirstInfoTextView);
        private TextView SecondInfoTextView => FindViewById<TextView>(Resource.Id.copyPageSecondInfoTextView);
        private TextView ThirdInfoTextView => FindViewById<TextView>(Resource.Id.copyPageThirdInfoTextView);
        private TextInputLayout AmountTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.copyPageAmountTextInputLayout);
        private Button InfoButton => FindViewById<Button>(Resource.Id.copyPageInfoButton);
        private Button ApplyButton => FindViewById<Button>(Resource.Id.copyPageButton);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IAddFundsViewModel>, IAddFundsViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindText(TitleTextView, vm => vm.StrategyProviderTitleViewModel.Name)
                .BindText(WarningTextView, vm => vm.StrategyProviderTitleViewModel.Name,
                    name => string.Format(LocalizedStrings.MobileStrings.Copy_CopyingNotStartedNotification_FailedToStartCopying__0__Strategy, name))
                .BindVisibility(WarningTextView, vm => vm.IsWarningMessageVisible)
                .BindText(FirstInfoTextView, vm => vm.FormattedEquityViewModel.Value)
                .BindText(SecondInfoTextView, vm => vm.AvailableFundsString)
                .BindText(ThirdInfoTextView, vm => vm.CurrencyNameViewModel.Value)
                .BindTextWithValidation(AmountTextInputLayout, vm => vm.Amount, AmountToStringConverter.Instance, bindMode: BindingMode.TwoWay)
                .BindClick(InfoButton, vm => vm.OpenAmountTooltipCommand)
                .BindClickAndEnability(ApplyButton, vm => vm.AddFundsCommand);
            // These values are fixed for this page and not bound. The info button is made visible
            // here whatever the layout sets.
            InfoButton.Visibility = ViewStates.Visible;
            InfoButton.Text = LocalizedStrings.MobileStrings.Info;
            ApplyButton.Text = LocalizedStrings.MobileStrings.AddFunds;
        }
    }
}
