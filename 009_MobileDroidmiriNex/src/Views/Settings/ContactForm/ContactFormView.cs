/*
 * Full-screen fragment for the contact form. It binds the email and comment inputs, a data-consent
 * checkbox, a send button and a privacy-policy link to ContactFormViewModel, then fills every
 * label and hint from MobileStrings. The base class supplies the layout through LayoutId and calls
 * CreateBindings and Localize.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Settings.ContactForm;

namespace Mobile.Droid.miriNex.Views.Settings.ContactForm;

public class ContactFormView : BaseFullScreenFragment<ContactFormViewModel>
{
    /// <summary>
    /// The layout must contain every contactForm_* id that the properties below look up.
    /// </summary>
    protected override int LayoutId => Resource.Layout.FragmentContactFormPage;

    /// <summary>
    /// These properties call FindViewById on every access, so they are only valid once the layout
    /// has been inflated.
    /// </summary>
    private TextView InfoTextView => this.FindViewById<TextView>(Resource.Id.contactForm_infoTextView);

    private TextInputLayout EmailTextInputLayout => this.FindViewById<TextInputLayout>(Resource.Id.contactForm_emailTextInputLayout);

    private TextInputLayout CommentTextInputLayout => this.FindViewById<TextInputLayout>(Resource.Id.contactForm_commentTextInputLayout);

    private CheckBox CheckBox => this.FindViewById<CheckBox>(Resource.Id.contactForm_dataConsentCheckbox);

    private Button SendButton => this.FindViewById<Button>(Resource.Id.contactForm_sendButton);

    private HyperlinkView PrivacyPolicyHyperlinkView => this.FindViewById<HyperlinkView>(Resource.Id.contactForm_privacyPolicyHyperlink);

    /// <summary>
    /// Base bindings are created first, then this screen's controls are chained onto the same
    /// binding set.
    /// </summary>
    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ContactFormViewModel>, ContactFormViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet.BindTextInputLayout(EmailTextInputLayout, model => model.Email)
            .BindTextInputLayout(CommentTextInputLayout, model => model.Comment)
            .BindChecked(CheckBox, model => model.Consent, BindingMode.TwoWay)
            .BindClickAndEnability(SendButton, model => model.SendCommand)
            .BindClick(PrivacyPolicyHyperlinkView, model => model.OpenPrivacyPolicyCommand);
    }

    /// <summary>
    /// Hints are set on the TextInputLayout wrappers rather than on the inner edit fields.
    /// </summary>
    protected override void Localize(View view)
    {
        base.Localize(view);

        InfoTextView.Text = MobileStrings.NotFinancialAdviserDisclaimer;
        EmailTextInputLayout.Hint = MobileStrings.Email;
        CommentTextInputLayout.Hint = MobileStrings.Comment;
        CheckBox.Text = MobileStrings.DataConsentCheckboxLabel;
        SendButton.Text = MobileStrings.Send;
        PrivacyPolicyHyperlinkView.Text = MobileStrings.PrivacyPolicy;
    }
}
