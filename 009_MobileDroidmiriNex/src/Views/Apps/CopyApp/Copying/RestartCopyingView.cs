/*
 * Restarts a stopped copy on the shared copy_amount_page layout. OnLayoutCreated builds the
 * warning rows with the WarningViewHolder that StartCopyingView defines, so warnings look and act
 * the same on both pages. CreateBindings binds equity, available funds and currency with their
 * localized labels, plus the fees summary, the error text and the warnings list. It binds the
 * amount field two way with validation, the info button to its tooltip, and the restart button to
 * RestartCopyingCommand, which also drives the button's enabled state. Last it makes its extra
 * views visible and sets the button texts.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying
{
    /// <summary>
    /// Restart a stopped copy: the strategy's name, the follower's equity, the funds available in the account they come from and
    /// their currency, the strategy's fees, why it cannot restart or the warnings (each with its popup) while it can, the amount
    /// to add (checked as typed) with its info, and the restart button.
    /// </summary>
    public class RestartCopyingView : BaseFullScreenFragment<IRestartCopyingViewModel>
    {
        protected override int LayoutId => Resource.Layout.copy_amount_page;

        private TextView TitleTextView => FindViewById<TextView>(Resource.Id.copyPageTitleTextView);
        private TextView FirstInfoTextView => FindViewById<TextView>(Resource.Id.copyPageFirstInfoTextView);
        private TextView SecondInfoTextView => FindViewById<TextView>(Resource.Id.copyPageSecondInfoTextView);
        private TextView ThirdInfoTextView => FindViewById<TextView>(Resource.Id.copyPageThirdInfoTextView);
        private TextView FeesTextView => FindViewById<TextView>(Resource.Id.copyPageFeesTextView);
        private TextView ErrorTextView => FindViewById<TextView>(Resource.Id.copyPageErrorTextView);
        private DecoratedRecyclerView WarningsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.copyPageWarningsRecyclerView);
        private TextInputLayout AmountTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.copyPageAmountTextInputLayout);
        private Button InfoButton => FindViewById<Button>(Resource.Id.copyPageInfoButton);
        private Button ApplyButton => FindViewById<Button>(Resource.Id.copyPageButton);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // Every warning row is built by StartCopyingView's internal WarningViewHolder, so a
            // change to that holder changes this page too.
            WarningsRecyclerView.SetViewHolderCreator((itemView, context) => new StartCopyingView.WarningViewHolder(itemView, context));
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IRestartCopyingViewModel>, IRestartCopyingViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // A null FeesViewModel yields null text instead of a null dereference, so the fees
            // line stays empty until fees exist. With fees it reads the MinInvestment label and
            // its value, then the performance fee and management fee, each with its label, then
            // the commission rate string, all separated by commas. Equity, funds and currency
            // likewise get their label in front: a currency of "EUR" shows as the Currency label,
            // a space and "EUR".
            bindingSet.BindText(TitleTextView, vm => vm.StrategyProviderTitleViewModel.Name)
                .BindText(FirstInfoTextView, vm => vm.FormattedEquityViewModel.Value, equity => $"{MobileStrings.Equity} {equity}")
                .BindText(SecondInfoTextView, vm => vm.AvailableFundsString, funds => $"{MobileStrings.AvailableFunds} {funds}")
                .BindText(ThirdInfoTextView, vm => vm.CurrencyNameViewModel.Value, currency => $"{MobileStrings.Currency} {currency}")
                .BindText(FeesTextView, vm => vm.FeesViewModel, fees => fees == null ? null
                    : $"{MobileStrings.MinInvestment} {fees.MinInvestmentString}, {MobileStrings.PerformanceFee} {fees.PerformanceFeeString}, {MobileStrings.ManagementFee} {fees.ManagementFeeString}, {fees.CommissionRateString}")
                .BindText(ErrorTextView, vm => vm.ErrorsViewModel.ErrorText)
                .BindItemsSource(WarningsRecyclerView, vm => vm.WarningsViewModel.WarningViewModels)
                .BindTextWithValidation(AmountTextInputLayout, vm => vm.Amount, AmountToStringConverter.Instance, bindMode: BindingMode.TwoWay)
                .BindClick(InfoButton, vm => vm.OpenAmountTooltipCommand)
                .BindClickAndEnability(ApplyButton, vm => vm.RestartCopyingCommand);
            // The other pages on this shared layout use no fees line, error text, warnings list or
            // info button, so this page makes its own visible.
            FeesTextView.Visibility = ViewStates.Visible;
            ErrorTextView.Visibility = ViewStates.Visible;
            WarningsRecyclerView.Visibility = ViewStates.Visible;
            InfoButton.Visibility = ViewStates.Visible;
            InfoButton.Text = MobileStrings.Info;
            ApplyButton.Text = MobileStrings.RestartCopying;
        }
    }
}
