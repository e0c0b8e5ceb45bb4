/*
 * A dialog for sharing an account, bound to an IShareAccountDialogViewModel. IsNextStep switches
 * between two states. When it is false, the email-or-ID input and the Share button are meant to
 * show. When it is true, the Next button shows instead. Cancel, Share and Next each run their own
 * command, and a touch outside the dialog also runs CancelCommand. The header and description are
 * bound, while the hint and captions are set from localized strings in Localize.
 */
using Mobile.ViewModels.Dialogs.ShareAccountDialog;
using Android.Views;
using Core.Binding.BindingContext;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using AndroidX.AppCompat.Widget;
using Android.Widget;

namespace Mobile.Droid.miriNex.Views.Account
{
    public sealed class ShareAccountDialogFragment : BaseDialogFragmentWithLayout<IShareAccountDialogViewModel>
    {
        /// <summary>
        /// This is set to true. Together with the TouchedOutside binding in CreateBindings, a touch
        /// outside the dialog ends up running CancelCommand.
        /// </summary>
        protected override bool IsTouchOutsideCancelable { get; } = true;

        protected override int LayoutId => Resource.Layout.ShareAccountDialogFragment;

        /// <summary>
        /// Raw numeric IDs are looked up on every access, so they must match views in the
        /// ShareAccountDialogFragment layout.
        /// </summary>
        private TextView HeaderTextView => FindViewById<TextView>(2131233616);
        private TextView DescriptionTextView => FindViewById<TextView>(2131233614);
        private TextInputLayout EmailOrIdTextInputLayout => FindViewById<TextInputLayout>(2131233615);

        private Button CancelButton => FindViewById<Button>(2131233613);
        private Button ShareButton => FindViewById<Button>(2131233618);
        private Button NextButton => FindViewById<Button>(2131233617);

        public ShareAccountDialogFragment()
            : base()
        {
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseDialogFragmentWithLayout<IShareAccountDialogViewModel>, IShareAccountDialogViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The input layout and ShareButton use inverted visibility on IsNextStep, while
            // NextButton uses plain visibility, so Share and Next belong to opposite states. The
            // final Bind(this).For(nameof(TouchedOutside)) routes the fragment's outside-touch
            // event to CancelCommand, the same command as the Cancel button.
            bindingSet
                .BindText(HeaderTextView, it => it.Title)
                .BindText(DescriptionTextView, it => it.Description)
                .BindInvertedVisibility(EmailOrIdTextInputLayout, it => it.IsNextStep)
                .BindTextInputLayout(EmailOrIdTextInputLayout, it => it.EmailOrId)
                .BindInvertedVisibility(ShareButton, it => it.IsNextStep)
                .BindClickAndEnability(CancelButton, it => it.CancelCommand)
                .BindClickAndEnability(ShareButton, it => it.ShareCommand)
                .BindClickAndEnability(NextButton, it => it.SwitchToNextStepCommand)
                .BindVisibility(NextButton, it => it.IsNextStep)
                .Bind(this).For(nameof(TouchedOutside)).To(it => it.CancelCommand);
        }

        protected override void Localize(View view)
        {
            base.Localize(view);

            // The hint and button captions are assigned directly rather than bound; the header and
            // description come from the view model instead.
            this.EmailOrIdTextInputLayout.Hint = MobileStrings.EnterEmailOrMiriNexId;
            this.ShareButton.Text = MobileStrings.SharedAccess_ShareAccess;
            this.CancelButton.Text = MobileStrings.Cancel;
            this.NextButton.Text = MobileStrings.Next;
        }
    }
}
