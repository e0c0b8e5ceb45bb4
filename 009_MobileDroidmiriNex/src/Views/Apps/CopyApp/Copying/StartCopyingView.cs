/*
 * Starts copying a strategy, on its own layout rather than the shared copy page. The account
 * dropdown takes its items one way and exchanges the selected account both ways with the account
 * selector view model. The other views show available funds, fees, the error text and the warnings
 * list, and the amount field is bound two way with validation. Buttons run the account tooltip,
 * amount info, EULA and start commands, and the start button's text comes from StickyButtonTitle.
 * Warning rows use the nested WarningViewHolder, which RestartCopyingView also uses.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying.AccountSelector;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Warnings;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying
{
    /// <summary>
    /// Start copying a strategy: the account the funds come from (picked from the accounts that may copy, with its plant
    /// status popup), its available funds, the amount (checked as typed) and its info popup, the strategy's fees, why
    /// copying cannot start or the warnings (each with its popup) while it can, the EULA page and the start button.
    /// </summary>
    public class StartCopyingView : BaseFullScreenFragment<StartCopyingViewModel>
    {
        /// <summary>
        /// This page has its own layout, so its view ids begin with copy and not copyPage like
        /// those of the shared copy_amount_page.
        /// </summary>
        protected override int LayoutId => Resource.Layout.start_copying_view;

        private CopyAccountTextInputLayoutDropdown AccountDropdown => FindViewById<CopyAccountTextInputLayoutDropdown>(Resource.Id.copyAccountDropdown);
        private View AccountInfoButton => FindViewById<View>(Resource.Id.copyAccountInfoButton);
        private TextView AvailableFundsTextView => FindViewById<TextView>(Resource.Id.copyAvailableFundsTextView);
        private TextInputLayout AmountTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.copyAmountTextInputLayout);
        private View AmountInfoButton => FindViewById<View>(Resource.Id.copyAmountInfoButton);
        private TextView FeesTextView => FindViewById<TextView>(Resource.Id.copyFeesTextView);
        private TextView ErrorTextView => FindViewById<TextView>(Resource.Id.copyErrorTextView);
        private DecoratedRecyclerView WarningsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.copyWarningsRecyclerView);
        private Button EulaButton => FindViewById<Button>(Resource.Id.copyEulaButton);
        private Button StartButton => FindViewById<Button>(Resource.Id.copyStartButton);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // Every warning row becomes a WarningViewHolder bound to one IWarningViewModel.
            WarningsRecyclerView.SetViewHolderCreator((itemView, context) => new WarningViewHolder(itemView, context));
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<StartCopyingViewModel>, StartCopyingViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The dropdown's items are assigned through the setter lambda rather than a property
            // binding. The account info button's click and enabled state both follow
            // InfoTooltipCommand. The fees line joins the four fee strings with single spaces and
            // adds no labels of its own, and a null FeesViewModel gives null text.
            bindingSet.BindOneWayNullifyOnDispose(AccountDropdown, (v, items) => v.ItemsSource = items, vm => vm.AccountSelectorViewModel.AccountSelectorItems)
                .BindProperty(AccountDropdown, v => v.SelectedItem, vm => vm.AccountSelectorViewModel.SelectedAccount, BindingMode.TwoWay)
                .BindVisibility(AccountDropdown, vm => vm.AccountSelectorViewModel.IsVisible)
                .BindClickAndEnability(AccountInfoButton, vm => vm.AccountSelectorViewModel.InfoTooltipCommand)
                .BindText(AvailableFundsTextView, vm => vm.AvailableFundsFormatted)
                .BindTextWithValidation(AmountTextInputLayout, vm => vm.Amount, AmountToStringConverter.Instance, bindMode: BindingMode.TwoWay)
                .BindClick(AmountInfoButton, vm => vm.ShowAmountInfoCommand)
                .BindText(FeesTextView, vm => vm.FeesViewModel, fees => fees == null ? null
                    : $"{fees.MinInvestmentString} {fees.PerformanceFeeString} {fees.ManagementFeeString} {fees.CommissionRateString}")
                .BindText(ErrorTextView, vm => vm.ErrorsViewModel.ErrorText)
                .BindItemsSource(WarningsRecyclerView, vm => vm.WarningsViewModel.WarningViewModels)
                .BindClick(EulaButton, vm => vm.ShowEulaCommand)
                .BindText(StartButton, vm => vm.StickyButtonTitle)
                .BindClickAndEnability(StartButton, vm => vm.StartCopyingCommand);
            // The EULA button's text never changes, so it is set once rather than bound.
            EulaButton.Text = MobileStrings.CtraderEula;
        }

        /// <summary>
        /// A warning: its message, and the button of its popup where it has one.
        /// </summary>
        internal sealed class WarningViewHolder(View itemView, IAndroidBindingContext context) : BaseRecyclerViewHolder<IWarningViewModel>(itemView, context)
        {
            protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IWarningViewModel>, IWarningViewModel> bindingSet)
            {
                base.CreateBindings(view, bindingSet);

                // The tooltip button is kept in a local because two bindings use it. Its
                // visibility follows HasTooltip and its click runs ShowTooltipCommand, so a
                // warning without a tooltip shows just its message.
                var tooltipButton = FindViewById<View>(Resource.Id.copyWarningTooltipButton);
                bindingSet.BindText(FindViewById<TextView>(Resource.Id.copyWarningMessageTextView), vm => vm.Message)
                    .BindVisibility(tooltipButton, vm => vm.HasTooltip)
                    .BindClick(tooltipButton, vm => vm.ShowTooltipCommand);
            }
        }
    }
}
