/*
 * Constraint-layout form for opening a live account, bound to a form view model. It holds a
 * currency combo box, a command-driven create button, a nested advanced settings view and a
 * summary text. CreateBindings wires these to the view model, OnLayoutReady sets which item views
 * the combo box draws, and Localize sets the fixed labels.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Mobile.ViewModels.CreateAccount.Live;

namespace Mobile.Droid.miriNex.Views.Account;

/// <summary>
/// The Register attribute gives the Java-side class name, which layout XML can use to inflate this
/// view.
/// </summary>
[Register("ctrader.CreateLiveAccountFormView")]
public class CreateLiveAccountFormView : BindableConstraintView<CreateLiveAccountFormView, ICreateLiveAccountFormViewModel>
{
    private TextView CurrencyTitleTextView => FindViewById<TextView>(Resource.Id.CurrencyTextView);
    
    private Button CreateAccountButton => FindViewById<Button>(Resource.Id.CreateAccountButton);
    private ComboBox CurrencyComboBox => FindViewById<ComboBox>(Resource.Id.CurrencyComboBox);
    private AdvancedAccountSettingsView AdvancedAccountSettingsView => FindViewById<AdvancedAccountSettingsView>(Resource.Id.AdvancedAccountSettingsView);
    private TextView SummaryTextView => FindViewById<TextView>(Resource.Id.SummaryTextView);
    
    public CreateLiveAccountFormView(Context context, IAttributeSet? attributeSet) : base(context, attributeSet)
    {
    }

    protected override int LayoutId => Resource.Layout.create_live_account_form_view;

    protected override void CreateBindings(BindingDescriptionSet<CreateLiveAccountFormView, ICreateLiveAccountFormViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
        
        // The button's click runs CreateAccountCommand and its enabled state follows that command;
        // the combo box lists Currencies and binds the chosen entry to Currency.
        bindingSet
            .BindClickAndEnability(CreateAccountButton, vm => vm.CreateAccountCommand)
            .BindDataContext(AdvancedAccountSettingsView, vm => vm.AdvancedAccountSettingsViewModel)
            .BindText(SummaryTextView, vm => vm.Summary)
            .BindComboBox(CurrencyComboBox, vm => vm.Currencies, vm => vm.Currency);
    }

    protected override void OnLayoutReady()
    {
        base.OnLayoutReady();
        
        // Dropdown rows and the closed box use different item views; only the selected-item view
        // also binds its icon's visibility to the currency name.
        CurrencyComboBox.Adapter
            .SetDropdownItemViewCreator(CurrencyDropDownItemView.CreateAndInitialize)
            .SetSelectedItemViewCreator(CurrencySelectedItemView.CreateAndInitialize);
    }

    protected override void Localize()
    {
        base.Localize();

        CurrencyTitleTextView.Text = MobileStrings.Currency;
        CreateAccountButton.Text = MobileStrings.OpenLiveAccount;
    }
}
