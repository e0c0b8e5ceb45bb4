/*
 * A login screen fragment that binds its widgets to CIdLoginViewModel: credential fields, a "keep
 * me logged in" box, command-driven buttons and links, social sign-in options and an optional
 * legal-terms block. CreateBindings connects each widget to a view-model member. OnLayoutCreated
 * adjusts the password field once the layout exists. Localize fills in hints and labels from the
 * localized strings. Each override calls its base implementation first, and the widgets are found
 * through properties rather than stored in fields.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.CId;

namespace Mobile.Droid.miriNex.Views.CId
{
    public class CIdLoginView : BaseFullScreenFragment<CIdLoginViewModel>
    {
        /// <summary>
        /// Each property runs the lookup again every time it is read instead of caching the view;
        /// the nullable type allows for a lookup that finds nothing.
        /// </summary>
        private TextView? ProductNameTextView => FindViewById<TextView>(Resource.Id.ProductNameTextView);

        private TextView? DontHaveAnAccountTextView => FindViewById<TextView>(Resource.Id.DontHaveAnAccountTextView);

        private TextInputLayout? EmailOrMiriNexIdTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.EmailOrMiriNexIdTextInputLayout);

        private TextInputLayout? PasswordTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.PasswordTextInputLayout);

        private ImageView? LoginWithGoogleButton => FindViewById<ImageView>(Resource.Id.LoginWithGoogleButton);

        private ImageView? LoginWithFacebookButton => FindViewById<ImageView>(Resource.Id.LoginWithFacebookButton);

        private ImageView? LogoImageView => FindViewById<ImageView>(Resource.Id.LogoImageView);

        private TextView? OrContinueWithTextView => FindViewById<TextView>(Resource.Id.OrContinueWithTextView);

        private CheckBox? KeepMeLoggedInCheckBox => FindViewById<CheckBox>(Resource.Id.KeepMeLoggedInCheckBox);

        private HyperlinkView? ForgotPasswordHyperlink => FindViewById<HyperlinkView>(Resource.Id.ForgotPasswordHyperlink);

        private Button? LoginButton => FindViewById<Button>(Resource.Id.LoginButton);

        private HyperlinkView? CreateANewAccountHyperlinkView => FindViewById<HyperlinkView>(Resource.Id.CreateANewAccountHyperlinkView);

        private SelectLanguageControl? SelectLanguageControl => FindViewById<SelectLanguageControl>(Resource.Id.SelectLanguageControl);

        private Android.Widget.FrameLayout? SocialButtonsContainer => FindViewById<FrameLayout>(Resource.Id.SocialButtonsContainer);

        private HyperlinkView? PrivacyPolicyHyperlink => FindViewById<HyperlinkView>(Resource.Id.PrivacyPolicyHyperlink);

        private PpEulaTermsView? PpEulaTermsView => FindViewById<PpEulaTermsView>(Resource.Id.PpEulaTermsView);
        
        private View? ContinueWithLeftSpacer => FindViewById<View>(Resource.Id.ContinueWithLeftSpacer);

        private View? ContinueWithRightSpacer => FindViewById<View>(Resource.Id.ContinueWithRightSpacer);

        /// <summary>
        /// Resource id of the layout that holds every widget looked up above.
        /// </summary>
        protected override int LayoutId => Resource.Layout.CIdLogin;

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<CIdLoginViewModel>, CIdLoginViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);
            
            // Both credential fields bind through their TextInputLayout rather than the inner
            // EditText, binding text together with validation.
            bindingSet.BindTextWithValidation(EmailOrMiriNexIdTextInputLayout, t => t.EmailOrCtid);
            bindingSet.BindTextWithValidation(PasswordTextInputLayout, t => t.Password);

            // The checkbox state flows into IsKeepMeLoggedInSelected.
            bindingSet.BindChecked(KeepMeLoggedInCheckBox, vm => vm.IsKeepMeLoggedInSelected);
            
            bindingSet.BindText(ProductNameTextView, vm => vm.ProductName);

            // Click and enabled state both come from the command, so the button's enabled state
            // follows the LoginCommand binding.
            bindingSet.BindClickAndEnability(LoginButton, vm => vm.LoginCommand);

            bindingSet.BindClickAndEnability(CreateANewAccountHyperlinkView, vm => vm.ShowHubCreateAccountViewCommand);

            bindingSet.BindClickAndEnability(ForgotPasswordHyperlink, vm => vm.ForgotPasswordCommand);

            bindingSet.BindClickAndEnability(PrivacyPolicyHyperlink, vm => vm.ShowPrivacyPolicyCommand);
            // The privacy link has its own visibility flag, separate from the legal-terms block
            // bound further down.
            bindingSet.BindVisibility(PrivacyPolicyHyperlink, vm => vm.IsPrivacyPolicyLinkVisible);

            bindingSet.BindClickAndEnability(LoginWithGoogleButton, vm => vm.LoginWithGoogleCommand);
            // Each social button has its own flag, while the shared container and its caption
            // below follow IsSocialAuthEnabled.
            bindingSet.BindVisibility(LoginWithGoogleButton, vm => vm.IsGoogleAuthEnabled);

            bindingSet.BindClickAndEnability(LoginWithFacebookButton, vm => vm.LoginWithFacebookCommand);
            bindingSet.BindVisibility(LoginWithFacebookButton, vm => vm.IsFacebookAuthEnabled);

            // The logo doubles as a tap target for the troubleshooting command.
            bindingSet.BindClickAndEnability(LogoImageView, vm => vm.TroubleshootingClickCommand);

            // The language selector takes a child view model as its data context instead of
            // sharing this one.
            bindingSet.BindDataContext(SelectLanguageControl, vm => vm.SelectLanguageControlViewModel);

            // The container, the "or continue with" caption and both spacers share one flag, so
            // the whole social row appears or disappears as a unit.
            bindingSet.BindVisibility(SocialButtonsContainer, vm => vm.IsSocialAuthEnabled);
            bindingSet.BindVisibility(OrContinueWithTextView, vm => vm.IsSocialAuthEnabled);
            bindingSet.BindVisibility(ContinueWithLeftSpacer, vm => vm.IsSocialAuthEnabled);
            bindingSet.BindVisibility(ContinueWithRightSpacer, vm => vm.IsSocialAuthEnabled);

            // Visibility is derived from whether the child view model exists: null hides the terms
            // view as Gone, non-null shows it, and the same object then becomes its data context.
            bindingSet.BindVisibility(PpEulaTermsView, vm => vm.PpEulaTermsViewModel, NullToGoneNotNullToVisibleConverter.Instance);
            bindingSet.BindDataContext(PpEulaTermsView, vm => vm.PpEulaTermsViewModel);
        }

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // Clearing the error icon means a validation error on the password shows only its
            // message, leaving the field's end icon area free.
            PasswordTextInputLayout!.ErrorIconDrawable = null;
        }

        protected override void Localize(View view)
        {
            base.Localize(view);
            // The null-forgiving operators assume every id exists in the layout; a missing view
            // throws NullReferenceException here.
            EmailOrMiriNexIdTextInputLayout!.Hint = LocalizedStrings.MobileStrings.CTID_EnterYourEmailOrCTID;
            // The build configuration's MiriNexIdName fills the {0} slot of the localized
            // "create" text.
            CreateANewAccountHyperlinkView!.Text = LocalizedStrings.MobileStrings.CTID_Create_0.Format(DroidBuildConfiguration.Instance.MiriNexIdName);
            PasswordTextInputLayout!.Hint = LocalizedStrings.MobileStrings.Password;
            KeepMeLoggedInCheckBox!.Text = LocalizedStrings.MobileStrings.KeepMeLoggedIn;
            DontHaveAnAccountTextView!.Text = LocalizedStrings.MobileStrings.CTID_DontHaveAccount;
            LoginButton!.Text = LocalizedStrings.MobileStrings.Log_In;
            OrContinueWithTextView!.Text = LocalizedStrings.MobileStrings.CTID_OrContinueWith;
            ForgotPasswordHyperlink!.Text = LocalizedStrings.MobileStrings.ForgotPassword;
            PrivacyPolicyHyperlink!.Text = LocalizedStrings.MobileStrings.PrivacyPolicy;
        }
    }
}
