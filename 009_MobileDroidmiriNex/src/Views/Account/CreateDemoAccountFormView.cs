/*
 * Inflates the demo account form and binds it. The create button's clicks and enabled state follow
 * CreateAccountCommand, the advanced settings view gets its own view model, and two combo boxes
 * pick currency and deposit. Once the layout is ready, each combo box receives its item views;
 * Localize fills the fixed labels.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Converters;
using Mobile.ViewModels.CreateAccount.Demo;

namespace Mobile.Droid.miriNex.Views.Account;

/// <summary>
/// The demo account form: currency, starting deposit, advanced settings and the create button.
/// </summary>
[Register("ctrader.CreateDemoAccountFormView")]
public class CreateDemoAccountFormView : BindableConstraintView<CreateDemoAccountFormView, ICreateDemoAccountFormViewModel>
{
    /// <summary>
    /// Each child view is found by id on every access, not cached.
    /// </summary>
    private TextView CurrencyTitleTextView => FindViewById<TextView>(Resource.Id.CurrencyTextView);

    private TextView DepositTitleTextView => FindViewById<TextView>(Resource.Id.DepositTextView);

    private Button CreateAccountButton => FindViewById<Button>(Resource.Id.CreateAccountButton);

    private ComboBox CurrencyComboBox => FindViewById<ComboBox>(Resource.Id.CurrencyComboBox);

    private ComboBox DepositComboBox => FindViewById<ComboBox>(Resource.Id.DepositComboBox);

    private AdvancedAccountSettingsView AdvancedAccountSettingsView => FindViewById<AdvancedAccountSettingsView>(Resource.Id.AdvancedAccountSettingsView);

    private TextView SummaryTextView => FindViewById<TextView>(Resource.Id.SummaryTextView);

    public CreateDemoAccountFormView(Context context, IAttributeSet? attributeSet) : base(context, attributeSet)
    {
    }

    protected override int LayoutId => Resource.Layout.create_demo_account_form_view;

    protected override void CreateBindings(BindingDescriptionSet<CreateDemoAccountFormView, ICreateDemoAccountFormViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // A single chain of bindings, each pairing a child view with its view model member.
        bindingSet
            .BindClickAndEnability(CreateAccountButton, vm => vm.CreateAccountCommand)
            .BindDataContext(AdvancedAccountSettingsView, vm => vm.AdvancedAccountSettingsViewModel)
            .BindText(SummaryTextView, vm => vm.Summary)
            .BindComboBox(CurrencyComboBox, vm => vm.Currencies, vm => vm.Currency)
            .BindComboBox(DepositComboBox, vm => vm.DepositViewModel.PredefinedValues, vm => vm.DepositViewModel.Value);
    }

    /// <summary>
    /// Item views are set here, after the layout is ready, because the combo boxes come from that
    /// layout.
    /// </summary>
    protected override void OnLayoutReady()
    {
        base.OnLayoutReady();

        // Currency uses one view for items in the open list and another for the closed selection,
        // while deposit values are shown as plain text formatted by StringFormatConverter.
        CurrencyComboBox.Adapter
            .SetDropdownItemViewCreator(CurrencyDropDownItemView.CreateAndInitialize)
            .SetSelectedItemViewCreator(CurrencySelectedItemView.CreateAndInitialize);
        DepositComboBox.Adapter.SetPlainTextItemView(StringFormatConverter.Instance);
    }

    protected override void Localize()
    {
        base.Localize();

        // Labels are set in code rather than bound, so they hold MobileStrings values from the
        // time Localize runs.
        CurrencyTitleTextView.Text = MobileStrings.Currency;
        DepositTitleTextView.Text = MobileStrings.DepositAppName;
        CreateAccountButton.Text = MobileStrings.OpenDemoAccount;
    }
}
