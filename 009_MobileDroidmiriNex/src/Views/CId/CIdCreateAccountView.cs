/*
 * Runs the screen for creating an account. It ties each widget in its layout to a property or
 * command of CIdCreateAccountViewModel through the binding set, and sets the localized texts and
 * hints. Each widget property looks its view up again on every read rather than holding a
 * reference. The widgets stay thin: input, validation and the visibility of optional parts are all
 * driven from the view model.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Core.Binding.Converters;
using Core.Binding.Core;
using Core.Tools.Extensions;

using Google.Android.Material.Card;
using Google.Android.Material.TextField;

using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.Controls.SelectLanguageControl;

using MobileStrings = Mobile.LocalizedStrings.MobileStrings;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;

namespace Mobile.Droid.miriNex.Views.CId;

public sealed class CIdCreateAccountView : BaseFullScreenFragment<CIdCreateAccountViewModel>
{
    /// <summary>
    /// Layout that the widget properties below search; each resource id they use is expected to
    /// exist in it.
    /// </summary>
    protected override int LayoutId
    {
        get { return Resource.Layout.control_id_create_account; }
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<CIdCreateAccountViewModel>, CIdCreateAccountViewModel> bindingSet)
    {
        // The base bindings are set up first, and this screen's bindings are added to the same set
        // after them.
        base.CreateBindings(view, bindingSet);

        // The language selector gets a child view model as its data context, so its own bindings
        // resolve against that object and not against this screen's view model.
        bindingSet
            .BindDataContext(SelectLanguageControl, vm => vm.SelectLanguageControlViewModel);

        bindingSet
            .BindText(ProductNameTextView, vm => vm.ProductName);

        bindingSet
            .BindTextWithValidation(EmailOrCTraderIdTextInputLayout, vm => vm.EmailOrCTraderId);

        bindingSet
            .BindTextWithValidation(PasswordTextInputLayout, vm => vm.Password);

        bindingSet
            .BindClickAndEnability(LogInHyperlink, vm => vm.ShowCIdLogInViewCommand);

        bindingSet
            .BindClickAndEnability(PrivacyPolicyHyperlink, vm => vm.ShowPrivacyPolicyCommand);

        // The privacy link has two independent bindings: the command decides whether it is
        // enabled, while IsPrivacyPolicyLinkVisible decides whether it is shown at all.
        bindingSet
            .BindVisibility(PrivacyPolicyHyperlink, vm => vm.IsPrivacyPolicyLinkVisible);

        bindingSet
            .BindClickAndEnability(SignUpButton, vm => vm.SignUpCommand);

        // Each social button has its own enable flag for visibility, separate from
        // IsSocialAuthEnabled, which governs the surrounding row.
        bindingSet
            .BindClickAndEnability(SignUpWithGoogleButton, vm => vm.LoginWithGoogleCommand);

        bindingSet
            .BindVisibility(SignUpWithGoogleButton, vm => vm.IsGoogleAuthEnabled);

        bindingSet
            .BindClickAndEnability(SignUpWithFacebookButton, vm => vm.LoginWithFacebookCommand);

        bindingSet
            .BindVisibility(SignUpWithFacebookButton, vm => vm.IsFacebookAuthEnabled);

        // Tapping the logo runs the troubleshooting command; the enability binding lets the
        // command switch those taps off.
        bindingSet
            .BindClickAndEnability(LogoImageView, vm => vm.TroubleshootingClickCommand);

        // The container, the divider label and both spacers follow the same flag, so the whole
        // divider row appears or disappears together.
        bindingSet
            .BindVisibility(SocialButtonsContainer, vm => vm.IsSocialAuthEnabled);

        bindingSet
            .BindVisibility(OrSignUpWithTextView, vm => vm.IsSocialAuthEnabled);
        
        bindingSet
            .BindVisibility(OrSignInLeftSpacer, vm => vm.IsSocialAuthEnabled);
        
        bindingSet
            .BindVisibility(OrSignInRightSpacer, vm => vm.IsSocialAuthEnabled);

        // One property drives both the visibility and the data context of the terms view. The
        // converter turns a null PpEulaTermsViewModel into a gone view.
        bindingSet
            .BindVisibility(PpEulaTermsView, 
                vm => vm.PpEulaTermsViewModel,
                    NullToGoneNotNullToVisibleConverter.Instance);
        
        // Once the view is visible, its inner bindings read from that same view model.
        bindingSet
            .BindDataContext(PpEulaTermsView, vm => vm.PpEulaTermsViewModel);
    }
    
    protected override void OnLayoutCreated()
    {
        base.OnLayoutCreated();
        
        // In a Material TextInputLayout, the error icon sits in the trailing area. Clearing it
        // means a validation error shows only its message there.
        PasswordTextInputLayout.ErrorIconDrawable = null;
    }

    protected override void Localize(View view)
    {
        base.Localize(view);

        // The build-specific account name fills the placeholder in both format strings, here and
        // for the label below, so they always name the same account type.
        SignUpButton.Text = MobileStrings.CTID_Create_0.Format(DroidBuildConfiguration.Instance.CTraderIdName);
        EmailOrCTraderIdTextInputLayout.Hint = MobileStrings.Email;
        LogInHyperlink.Text = MobileStrings.Log_In;
        PasswordTextInputLayout.Hint = MobileStrings.Password;
        OrSignUpWithTextView.Text = MobileStrings.CTID_OrContinueWith;
        PrivacyPolicyHyperlink.Text = MobileStrings.PrivacyPolicy;
        AlreadyHaveCTraderIDTextView.Text = MobileStrings.CTID_AlreadyHave_0.Format(DroidBuildConfiguration.Instance.CTraderIdName);
    }

    /// <summary>
    /// Every view property runs FindViewById on each access, so the bindings and the localization
    /// code always get the view currently in the layout.
    /// </summary>
    private TextView ProductNameTextView
    {
        get { return FindViewById<TextView>(Resource.Id.product_name_text_view); }
    }

    private TextInputLayout EmailOrCTraderIdTextInputLayout
    {
        get { return FindViewById<TextInputLayout>(Resource.Id.email_or_ctrader_id_text_input_layout); }
    }

    private TextInputLayout PasswordTextInputLayout
    {
        get { return FindViewById<TextInputLayout>(Resource.Id.password_text_input_layout); }
    }

    private ImageView SignUpWithGoogleButton
    {
        get { return FindViewById<ImageView>(Resource.Id.sign_up_with_google_button); }
    }

    private ImageView SignUpWithFacebookButton
    {
        get { return FindViewById<ImageView>(Resource.Id.sign_up_with_facebook_button); }
    }
    
    private ImageView LogoImageView
    {
        get { return FindViewById<ImageView>(Resource.Id.logo_image_view); }
    }

    private TextView OrSignUpWithTextView
    {
        get { return FindViewById<TextView>(Resource.Id.or_sign_up_with_text_view); }
    }

    private TextView AlreadyHaveCTraderIDTextView
    {
        get { return FindViewById<TextView>(Resource.Id.already_have_cTraderID_text_view); }
    }

    private Button SignUpButton
    {
        get { return FindViewById<Button>(Resource.Id.sign_up_button); }
    }

    private HyperlinkView LogInHyperlink
    {
        get { return FindViewById<HyperlinkView>(Resource.Id.log_in_hyperlink); }
    }

    private HyperlinkView PrivacyPolicyHyperlink
    {
        get { return FindViewById<HyperlinkView>(Resource.Id.privacy_policy_hyperlink); }
    }

    private SelectLanguageControl SelectLanguageControl
    {
        get { return FindViewById<SelectLanguageControl>(Resource.Id.select_language_control); }
    }

    private FrameLayout SocialButtonsContainer
    {
        get { return FindViewById<FrameLayout>(Resource.Id.sign_in_by_google_fb_container); }
    }

    private PpEulaTermsView PpEulaTermsView
    {
        get { return FindViewById<PpEulaTermsView>(Resource.Id.pp_eula_terms_view); }
    }
    
    /// <summary>
    /// The two spacers use generic ids; they are only toggled together with the divider label.
    /// </summary>
    private View OrSignInLeftSpacer
    {
        get { return FindViewById<View>(Resource.Id.left_spacer); }
    }
    
    private View OrSignInRightSpacer
    {
        get { return FindViewById<View>(Resource.Id.right_spacer); }
    }
}
